/*
 * Runs the in-app store. It sets up Google Play billing, turns clicks on GUITexture buttons into
 * purchase requests, and applies each bought product to the game's shared state. Purchases succeed
 * or fail through static GoogleIABManager events, whose handlers write score, unlocked level
 * counts and the unlocked-guns string to both StaticVariables and PlayerPrefs. An inventory query
 * at start, and again after every failed purchase, reapplies owned products. checkLocks hides the
 * buttons for products the saved state already shows as owned. Purchases start either from a
 * screen-space hit test in Update or from OnButtonClick with a numeric button ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Store_RS : MonoBehaviour
{
    /// <summary>
    /// Button for the no-ads product. MovementControl, checkLocks and both success handlers use it
    /// without a null check, so it must be assigned.
    /// </summary>
    public GUITexture Btn_Buy_NoAds;

    public GUITexture Btn_Buy_MiniPack;

    public GUITexture Btn_Buy_BoosterPack;

    public GUITexture Btn_Buy_ProPack;

    public GUITexture Btn_Buy_SuperPack;

    public GUITexture Btn_Buy_MegaPack;

    public GUITexture Btn_Buy_UltraPack;

    public GUITexture Btn_Buy_SuperSurplusPack;

    /// <summary>
    /// This button and the four that follow are null-checked in MovementControl, and they must also
    /// be enabled to take a click, unlike the pack buttons above.
    /// </summary>
    public GUITexture Btn_Buy_UnlockAllLevels;

    /// <summary>
    /// Side pop-up button that buys the same unlock-all-levels product as Btn_Buy_UnlockAllLevels.
    /// </summary>
    public GUITexture Btn_Buy_UnlockAllSidePopUpLevels;

    /// <summary>
    /// This button and the next two are also hidden by checkLocks, which uses them without a null
    /// check, so they need to be assigned even though MovementControl tolerates null.
    /// </summary>
    public GUITexture Btn_Buy_UnlockAllLevels_Shop;

    public GUITexture Btn_Buy_UnlockAllGuns_Shop;

    public GUITexture Btn_Buy_UnlockAllLevelsAndGuns_Shop;

    private void Start()
    {
        // Hides already-owned buttons from saved state before billing is set up, so the store
        // opens in the right state without waiting for the query result.
        checkLocks();
        string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        GoogleIAB.init(key);
        // The handlers attach to static events, so every live Store_RS, and any
        // UnlockALLLevelsAndGuns, receives each billing callback.
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        // The full catalogue of eleven product IDs; purchaseFailedEvent repeats the same list, and
        // the two must be kept in step.
        string[] skus = new string[11]
        {
            "com.velvomex.snipercritialopsassassin.noads",
            "com.velvomex.snipercritialopsassassin.boosterpack",
            "com.velvomex.snipercritialopsassassin.megapack",
            "com.velvomex.snipercritialopsassassin.minipack",
            "com.velvomex.snipercritialopsassassin.propack",
            "com.velvomex.snipercritialopsassassin.superpack",
            "com.velvomex.snipercritialopsassassin.supersurpluspack",
            "com.velvomex.snipercritialopsassassin.ultrapack",
            "com.velvomex.snipercritialopsassassin.unlockalllevels",
            "com.velvomex.snipercritialopsassassin.unlockallguns",
            "com.velvomex.snipercritialopsassassin.unlockalllevelsandguns"
        };
        // The result arrives later through queryInventorySucceededEvent or
        // queryInventoryFailedEvent.
        GoogleIAB.queryInventory(skus);
        // Runs again right after the query is issued; the query's success handler calls checkLocks
        // once more when results come back.
        checkLocks();
    }

    /// <summary>
    /// A press of the left mouse button goes to the hit test, except while the more-games web view
    /// is showing; in that case no purchase can start from a click.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && !WebViewTest.ismoreGamesShowing)
        {
            MovementControl(Input.mousePosition);
        }
    }

    /// <summary>
    /// Entry point for UI buttons identified by integer IDs. ID 100 closes the shop through
    /// GunSelection. IDs 1 to 7 buy the seven score packs in ascending order of the score they
    /// grant, from 10000 up to 200000. Any other ID does nothing. The no-ads and unlock products
    /// have no ID here.
    /// </summary>
    public void OnButtonClick(int buttonID)
    {
        // Handled before the switch and returns at once, so ID 100 never reaches a purchase.
        if (buttonID == 100)
        {
            GunSelection.Instance.DisableShopUI();
            return;
        }
        switch (buttonID)
        {
            case 1:
                GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.minipack", "payload that gets stored and returned");
                break;
            case 2:
                GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.boosterpack", "payload that gets stored and returned");
                break;
            case 3:
                GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.propack", "payload that gets stored and returned");
                break;
            case 4:
                GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.superpack", "payload that gets stored and returned");
                break;
            case 5:
                GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.megapack", "payload that gets stored and returned");
                break;
            case 6:
                GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.ultrapack", "payload that gets stored and returned");
                break;
            case 7:
                GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.supersurpluspack", "payload that gets stored and returned");
                break;
        }
    }

    /// <summary>
    /// Hit-tests a screen position against every purchase button and starts a purchase for each
    /// button whose rect contains the point and that is active in the hierarchy. The checks are
    /// independent ifs, not else-ifs, so overlapping active buttons would each start a purchase
    /// from one click.
    /// </summary>
    private void MovementControl(Vector2 position)
    {
        // In the GunSelection scene clicks are ignored here, which leaves OnButtonClick as this
        // class's purchase path in that scene.
        if (Application.loadedLevelName == "GunSelection")
        {
            return;
        }
        // Input.mousePosition and GetScreenRect are both in screen pixels, so the point is tested
        // against the rect directly. The pack buttons have no null check here and must be
        // assigned.
        if (Btn_Buy_NoAds.GetScreenRect().Contains(position) && Btn_Buy_NoAds.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.noads", "payload that gets stored and returned");
            print("Btn_Buy_NoAdds Is Released");
        }
        if (Btn_Buy_MiniPack.GetScreenRect().Contains(position) && Btn_Buy_MiniPack.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.minipack", "payload that gets stored and returned");
            print("Btn_Buy_NoAdds Is Released");
        }
        if (Btn_Buy_BoosterPack.GetScreenRect().Contains(position) && Btn_Buy_BoosterPack.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.boosterpack", "payload that gets stored and returned");
            print("Btn_Buy_NoAdds Is Released");
        }
        if (Btn_Buy_ProPack.GetScreenRect().Contains(position) && Btn_Buy_ProPack.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.propack", "payload that gets stored and returned");
            print("Btn_Buy_NoAdds Is Released");
        }
        if (Btn_Buy_SuperPack.GetScreenRect().Contains(position) && Btn_Buy_SuperPack.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.superpack", "payload that gets stored and returned");
            print("Btn_Buy_NoAdds Is Released");
        }
        if (Btn_Buy_MegaPack.GetScreenRect().Contains(position) && Btn_Buy_MegaPack.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.megapack", "payload that gets stored and returned");
            print("Btn_Buy_NoAdds Is Released");
        }
        if (Btn_Buy_UltraPack.GetScreenRect().Contains(position) && Btn_Buy_UltraPack.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.ultrapack", "payload that gets stored and returned");
            print("Btn_Buy_NoAdds Is Released");
        }
        if (Btn_Buy_SuperSurplusPack.GetScreenRect().Contains(position) && Btn_Buy_SuperSurplusPack.gameObject.activeInHierarchy)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.supersurpluspack", "payload that gets stored and returned");
            print("Btn_Buy_NoAdds Is Released");
        }
        // The unlock buttons are null-checked and also require the GUITexture component to be
        // enabled, so disabling the component alone stops them taking clicks.
        if (Btn_Buy_UnlockAllLevels != null && Btn_Buy_UnlockAllLevels.GetScreenRect().Contains(position) && Btn_Buy_UnlockAllLevels.gameObject.activeInHierarchy && Btn_Buy_UnlockAllLevels.enabled)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.unlockalllevels", "payload that gets stored and returned");
            print("Btn_Buy_unlockalllevels Is Released");
        }
        // The side pop-up button sells the same unlock-all-levels product as the main button.
        if (Btn_Buy_UnlockAllSidePopUpLevels != null && Btn_Buy_UnlockAllSidePopUpLevels.GetScreenRect().Contains(position) && Btn_Buy_UnlockAllSidePopUpLevels.gameObject.activeInHierarchy && Btn_Buy_UnlockAllSidePopUpLevels.enabled)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.unlockalllevels", "payload that gets stored and returned");
            print("Btn_Buy_unlockalllevels Is Released");
        }
        if (Btn_Buy_UnlockAllLevels_Shop != null && Btn_Buy_UnlockAllLevels_Shop.GetScreenRect().Contains(position) && Btn_Buy_UnlockAllLevels_Shop.gameObject.activeInHierarchy && Btn_Buy_UnlockAllLevels_Shop.enabled)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.unlockalllevels", "payload that gets stored and returned");
            print("Btn_Buy_unlockalllevels Is Released");
        }
        if (Btn_Buy_UnlockAllLevelsAndGuns_Shop != null && Btn_Buy_UnlockAllLevelsAndGuns_Shop.GetScreenRect().Contains(position) && Btn_Buy_UnlockAllLevelsAndGuns_Shop.gameObject.activeInHierarchy && Btn_Buy_UnlockAllLevelsAndGuns_Shop.enabled)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.unlockalllevelsandguns", "payload that gets stored and returned");
            print("Btn_Buy_unlockalllevels Is Released");
        }
        if (Btn_Buy_UnlockAllGuns_Shop != null && Btn_Buy_UnlockAllGuns_Shop.GetScreenRect().Contains(position) && Btn_Buy_UnlockAllGuns_Shop.gameObject.activeInHierarchy && Btn_Buy_UnlockAllGuns_Shop.enabled)
        {
            GoogleIAB.purchaseProduct("com.velvomex.snipercritialopsassassin.unlockallguns", "payload that gets stored and returned");
            print("Btn_Buy_unlockalllevels Is Released");
        }
    }

    /// <summary>
    /// Applies one completed purchase, with the product ID choosing the effect. Each score pack
    /// adds a fixed amount to StaticVariables._scoreVal and saves the new total under ScoreVal; for
    /// example, a score of 5000 plus the megapack gives 105000. An unrecognised ID changes nothing.
    /// checkLocks runs at the end in every case to hide the buttons for what is now owned.
    /// </summary>
    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.noads")
        {
            // The flag is stored as the string "true", which is exactly what checkLocks compares
            // against.
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            Btn_Buy_NoAds.gameObject.SetActive(value: false);
        }
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.minipack")
        {
            StaticVariables._scoreVal += 10000;
            PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
        }
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.boosterpack")
        {
            StaticVariables._scoreVal += 20000;
            PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
        }
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.propack")
        {
            StaticVariables._scoreVal += 30000;
            PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
        }
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.superpack")
        {
            StaticVariables._scoreVal += 50000;
            PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
        }
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.megapack")
        {
            StaticVariables._scoreVal += 100000;
            PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
        }
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.ultrapack")
        {
            StaticVariables._scoreVal += 150000;
            PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
        }
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.supersurpluspack")
        {
            StaticVariables._scoreVal += 200000;
            PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
        }
        // Setting both level counters to 15 meets the >= 15 test in checkLocks, which then hides
        // the unlock-all-levels shop button.
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.unlockalllevels")
        {
            StaticVariables._unlockedLevels = 15;
            PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
            StaticVariables._unlockedLevels1 = 15;
            PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
        }
        // Combines the unlock-all-levels and unlock-all-guns effects in one product.
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.unlockalllevelsandguns")
        {
            StaticVariables._unlockedLevels = 15;
            PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
            StaticVariables._unlockedLevels1 = 15;
            PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
            // checkLocks compares the saved UnlockedGuns value with this exact string, so the two
            // must stay identical.
            StaticVariables._unlockedGuns = "1_1_1_1_1_1";
            PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);
        }
        if (purchase.productId == "com.velvomex.snipercritialopsassassin.unlockallguns")
        {
            StaticVariables._unlockedGuns = "1_1_1_1_1_1";
            PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);
        }
        checkLocks();
    }

    /// <summary>
    /// On any failure the error text and code are ignored and the full inventory is queried again,
    /// so owned products are reapplied through queryInventorySucceededEvent.
    /// </summary>
    private void purchaseFailedEvent(string error, int errorcode)
    {
        string[] skus = new string[11]
        {
            "com.velvomex.snipercritialopsassassin.noads",
            "com.velvomex.snipercritialopsassassin.boosterpack",
            "com.velvomex.snipercritialopsassassin.megapack",
            "com.velvomex.snipercritialopsassassin.minipack",
            "com.velvomex.snipercritialopsassassin.propack",
            "com.velvomex.snipercritialopsassassin.superpack",
            "com.velvomex.snipercritialopsassassin.supersurpluspack",
            "com.velvomex.snipercritialopsassassin.ultrapack",
            "com.velvomex.snipercritialopsassassin.unlockalllevels",
            "com.velvomex.snipercritialopsassassin.unlockallguns",
            "com.velvomex.snipercritialopsassassin.unlockalllevelsandguns"
        };
        GoogleIAB.queryInventory(skus);
    }

    /// <summary>
    /// Query failures change nothing; state stays as it was.
    /// </summary>
    private void queryInventoryFailedEvent(string error)
    {
    }

    /// <summary>
    /// Reapplies every purchase the inventory reports, using the same per-product effects as
    /// purchaseSucceededEvent. Score packs add their amount each time they appear in a successful
    /// query; for example, with the megapack listed, two successful queries add 200000 in total.
    /// </summary>
    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        // The counts and full contents of both lists are written to the log.
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);
        foreach (GooglePurchase purchase in purchases)
        {
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.noads")
            {
                PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
                Btn_Buy_NoAds.gameObject.SetActive(value: false);
            }
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.minipack")
            {
                StaticVariables._scoreVal += 10000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.boosterpack")
            {
                StaticVariables._scoreVal += 20000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.propack")
            {
                StaticVariables._scoreVal += 30000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.superpack")
            {
                StaticVariables._scoreVal += 50000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.megapack")
            {
                StaticVariables._scoreVal += 100000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.ultrapack")
            {
                StaticVariables._scoreVal += 150000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.supersurpluspack")
            {
                StaticVariables._scoreVal += 200000;
                PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);
            }
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.unlockalllevels")
            {
                StaticVariables._unlockedLevels = 15;
                PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
                StaticVariables._unlockedLevels1 = 15;
                PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
                // Unlike the success handler, this branch also updates the menu. It disables the
                // unlock-all-levels control, reverses the side pop-up and clears the showing flag.
                // It needs MenuManager._menuManager to exist in the scene.
                MenuManager._menuManager.unlockAllLevels.enabled = false;
                MenuManager._menuManager._sideUnlockLevelsPopup.Reverse();
                StaticVariables.unlockAllLevelsShowing = false;
            }
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.unlockalllevelsandguns")
            {
                StaticVariables._unlockedLevels = 15;
                PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
                StaticVariables._unlockedLevels1 = 15;
                PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
                StaticVariables._unlockedGuns = "1_1_1_1_1_1";
                PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);
            }
            if (purchase.productId == "com.velvomex.snipercritialopsassassin.unlockallguns")
            {
                StaticVariables._unlockedGuns = "1_1_1_1_1_1";
                PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);
            }
        }
        // Runs once after the whole list is processed, not once per purchase.
        checkLocks();
    }

    /// <summary>
    /// Hides purchase buttons whose products are already owned; it only deactivates buttons and
    /// never reactivates them. A missing NoAdsDone or UnlockedGuns key reads as an empty string,
    /// which fails the comparison, so those buttons stay visible.
    /// </summary>
    private void checkLocks()
    {
        if (PlayerPrefs.GetString(gameConfigs.NoAdsDone) == "true")
        {
            Btn_Buy_NoAds.gameObject.SetActive(value: false);
        }
        // The level tests read the in-memory counters, while the gun tests read PlayerPrefs, so
        // both sources must agree for the buttons to hide.
        if (StaticVariables._unlockedLevels >= 15 && StaticVariables._unlockedLevels1 >= 15)
        {
            Btn_Buy_UnlockAllLevels_Shop.gameObject.SetActive(value: false);
        }
        // The combined button hides only when both the levels and the guns are fully unlocked.
        if (StaticVariables._unlockedLevels >= 15 && StaticVariables._unlockedLevels1 >= 15 && PlayerPrefs.GetString("UnlockedGuns") == "1_1_1_1_1_1")
        {
            Btn_Buy_UnlockAllLevelsAndGuns_Shop.gameObject.SetActive(value: false);
        }
        if (PlayerPrefs.GetString("UnlockedGuns") == "1_1_1_1_1_1")
        {
            Btn_Buy_UnlockAllGuns_Shop.gameObject.SetActive(value: false);
        }
    }
}
