/*
 * Sells the unlock-all-guns product from the gun selection screen. It sets up Google Play billing,
 * queries only that one product, and starts a purchase when either of two buttons is clicked. A
 * successful purchase, or an owned product found by the query, writes the unlocked-guns string to
 * StaticVariables and PlayerPrefs and asks the GunSelection on the same object to refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockALLLevelsAndGuns : MonoBehaviour
{
    public GUITexture Btn_Buy_UnlockAllSidePopUp;

    public GUITexture Btn_Buy_UnlockAll;

    /// <summary>
    /// Start overwrites this field with the GunSelection on the same GameObject. The handlers call
    /// it, so that component must be present.
    /// </summary>
    public GunSelection _guns;

    private void Start()
    {
        _guns = GetComponent<GunSelection>();
        checkLocks();
        string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        GoogleIAB.init(key);
        // These are static events, so Store_RS handlers also run for the same callbacks.
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        string[] skus = new string[1]
        {
            "com.velvomex.snipercritialopsassassin.unlockallguns"
        };
        GoogleIAB.queryInventory(skus);
        checkLocks();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && !WebViewTest.ismoreGamesShowing)
        {
            MovementControl(Input.mousePosition);
        }
    }

    private void MovementControl(Vector2 position)
    {
        // Both buttons buy the same product; each is null-checked and must be active in the
        // hierarchy.
        if (Btn_Buy_UnlockAll != null && Btn_Buy_UnlockAll.GetScreenRect().Contains(position) && Btn_Buy_UnlockAll.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.unlockallguns", "payload that gets stored and returned");
            print("Btn_Buy_unlockalllevels Is Released");
        }
        if (Btn_Buy_UnlockAllSidePopUp != null && Btn_Buy_UnlockAllSidePopUp.GetScreenRect().Contains(position) && Btn_Buy_UnlockAllSidePopUp.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.unlockallguns", "payload that gets stored and returned");
            print("Btn_Buy_unlockalllevels Is Released");
        }
    }

    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.unlockallguns")
        {
            StaticVariables._unlockedGuns = "1_1_1_1_1_1";
            PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);
            _guns.CheckGunsStatus();
        }
        checkLocks();
    }

    /// <summary>
    /// A failed purchase triggers a fresh query for the one product, which reapplies it if it is
    /// already owned.
    /// </summary>
    private void purchaseFailedEvent(string error, int errorcode)
    {
        string[] skus = new string[1]
        {
            "com.velvomex.snipercritialopsassassin.unlockallguns"
        };
        GoogleIAB.queryInventory(skus);
    }

    private void queryInventoryFailedEvent(string error)
    {
    }

    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);
        // Only the unlock-all-guns product is acted on; any other product in the list is skipped.
        foreach (GooglePurchase purchase in purchases)
        {
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.unlockallguns")
            {
                StaticVariables._unlockedGuns = "1_1_1_1_1_1";
                PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);
                _guns.CheckGunsStatus();
            }
        }
        checkLocks();
    }

    private void checkLocks()
    {
    }
}
