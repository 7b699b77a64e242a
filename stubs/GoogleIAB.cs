// Stand-in for the Google Play in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo, Prime31.Utils). No store is reached: a purchase is answered unpaid, unless a test's own
// call sets testPaysForPurchases; a paid purchase is then owned and the inventory reports it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo
{
    public string productId;
}

public static class GoogleIAB
{
    // The pay switch: only a test sets it; the example never does.
    public static bool testPaysForPurchases;

    private static readonly List<string> owned = new List<string>();

    public static void init(string publicKey)
    {
        Debug.Log("GoogleIAB: billing started with key " + publicKey);
    }

    public static void queryInventory(string[] skus)
    {
        List<GooglePurchase> purchases = skus.Where(owned.Contains).Select(sku => new GooglePurchase { productId = sku }).ToList();
        Debug.Log(string.Format("GoogleIAB: inventory asked for {0} skus, {1} owned", skus.Length, purchases.Count));
        GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, skus.Select(sku => new GoogleSkuInfo { productId = sku }).ToList());
    }

    public static void purchaseProduct(string sku, string developerPayload)
    {
        Debug.Log("GoogleIAB: purchase asked for " + sku);
        if (!testPaysForPurchases)
        {
            Debug.Log("GoogleIAB: " + sku + " answered unpaid");
            GoogleIABManager.purchaseFailedEvent?.Invoke("Purchase not paid: " + sku, 1);
            return;
        }
        owned.Add(sku);
        Debug.Log("GoogleIAB: " + sku + " paid");
        GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
    }

    // Forgets what was bought, the pay switch and every listener, so that each test starts clean.
    public static void resetForTests()
    {
        owned.Clear();
        testPaysForPurchases = false;
        GoogleIABManager.purchaseSucceededEvent = null;
        GoogleIABManager.purchaseFailedEvent = null;
        GoogleIABManager.queryInventorySucceededEvent = null;
        GoogleIABManager.queryInventoryFailedEvent = null;
    }
}

public static class GoogleIABManager
{
    public static Action<GooglePurchase> purchaseSucceededEvent;

    public static Action<string, int> purchaseFailedEvent;

    public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

    public static Action<string> queryInventoryFailedEvent;
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(JsonSerializer.Serialize(obj, new JsonSerializerOptions { IncludeFields = true }));
        }
    }
}
