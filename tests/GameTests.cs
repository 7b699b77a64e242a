/*
 * Drives the game scripts through Scene and the stubs: each test builds a scene, taps buttons at
 * their rect centres or calls shop methods, then checks PlayerPrefs, StaticVariables, object
 * visibility and the captured console log. Parallel runs are turned off because all tests share
 * static fields, PlayerPrefs, GoogleIAB's owned list and Console.Out. The constructor puts that
 * shared state back before each test. Open then redirects console output into a fresh log, so
 * assertions can search what the stubs and scripts printed.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Product ids are this prefix followed by a short name such as noads or minipack.
    /// </summary>
    private const string Sku = "com.velvomex.snipercritialopsassassin.";

    private StringWriter log;

    // Each test starts on a new device with no purchases and no listeners.
    public GameTests()
    {
        GoogleIAB.resetForTests();
        PlayerPrefs.DeleteAll();
        // The game scripts read and write these statics directly, so each is returned to its field
        // initializer's value.
        StaticVariables._scoreVal = 0;
        StaticVariables._unlockedLevels = 0;
        StaticVariables._unlockedLevels1 = 0;
        StaticVariables._unlockedGuns = "1_0_0_0_0_0";
        StaticVariables.unlockAllLevelsShowing = false;
        WebViewTest.ismoreGamesShowing = false;
    }

    private Scene Open(string level = "MainMenu", RuntimePlatform platform = RuntimePlatform.Android)
    {
        // A new writer on each Open means that a second Open in one test starts with an empty log,
        // so later assertions see only that scene's output.
        log = new StringWriter();
        Console.SetOut(log);
        Scene scene = new Scene(level, platform);
        scene.Start();
        return scene;
    }

    private static void Tap(Scene scene, GUITexture button)
    {
        Rect rect = button.GetScreenRect();
        // Taps the rect centre; for the second laid-out button, at x 200, y 0, 180 by 80, that is
        // 290, 40.
        scene.Tap(rect.x + rect.width / 2, rect.y + rect.height / 2);
    }

    [Fact]
    public void ShopOpensAndRestoresWhatTheInventoryOwns()
    {
        // Buys four products while paying is on so the stub records them as owned, then turns
        // paying off, so anything the opened shop grants must come from the inventory query rather
        // than new payments.
        GoogleIAB.testPaysForPurchases = true;
        foreach (string product in new[] { "noads", "minipack", "unlockalllevels", "unlockallguns" })
        {
            GoogleIAB.purchaseProduct(Sku + product, "");
        }
        GoogleIAB.testPaysForPurchases = false;
        // Raised here so that the assertion further down can show that restoring the level unlock
        // clears it.
        StaticVariables.unlockAllLevelsShowing = true;
        Scene scene = Open();

        Assert.Equal("true", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
        Assert.False(scene.shop.Btn_Buy_NoAds.gameObject.activeInHierarchy);
        Assert.Equal(10000, PlayerPrefs.GetInt("ScoreVal"));
        Assert.Equal(15, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Equal(15, PlayerPrefs.GetInt("UnlockedLevels1"));
        Assert.False(scene.menu.unlockAllLevels.enabled);
        Assert.False(scene.menu._sideUnlockLevelsPopup.gameObject.activeInHierarchy);
        Assert.False(StaticVariables.unlockAllLevelsShowing);
        Assert.Equal("1_1_1_1_1_1", PlayerPrefs.GetString("UnlockedGuns"));
        Assert.All(scene.gunSelection.gunLocks, gunLock => Assert.False(gunLock.activeInHierarchy));
        // checkLocks hides every bought offer, not only the first it finds.
        Assert.False(scene.shop.Btn_Buy_UnlockAllLevels_Shop.gameObject.activeInHierarchy);
        Assert.False(scene.shop.Btn_Buy_UnlockAllGuns_Shop.gameObject.activeInHierarchy);
        Assert.False(scene.shop.Btn_Buy_UnlockAllLevelsAndGuns_Shop.gameObject.activeInHierarchy);
        Assert.True(scene.shop.Btn_Buy_MiniPack.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TapOnAPackBuysItAndSavesTheCoins()
    {
        Scene scene = Open();
        GoogleIAB.testPaysForPurchases = true;
        // This point lies far outside every button rect, so no purchase starts and the score stays
        // unchanged.
        scene.Tap(5000, 5000);
        Assert.Equal(0, StaticVariables._scoreVal);

        Tap(scene, scene.shop.Btn_Buy_BoosterPack);

        Assert.Equal(20000, StaticVariables._scoreVal);
        Assert.Equal(20000, PlayerPrefs.GetInt("ScoreVal"));
    }

    [Theory]
    [InlineData("level")]
    [InlineData("more games")]
    [InlineData("inactive")]
    [InlineData("disabled")]
    public void TapDoesNothingWhereTheShopMustNotSell(string guard)
    {
        // Each case breaks one condition and leaves the rest as for a sale: the GunSelection
        // level, the more-games flag, an inactive button object, or a disabled button component,
        // which uses the unlock-all-levels button in place of the mini pack.
        Scene scene = Open(guard == "level" ? "GunSelection" : "MainMenu");
        GUITexture button = guard == "disabled" ? scene.shop.Btn_Buy_UnlockAllLevels : scene.shop.Btn_Buy_MiniPack;
        WebViewTest.ismoreGamesShowing = guard == "more games";
        button.gameObject.SetActive(guard != "inactive");
        button.enabled = guard != "disabled";

        Tap(scene, button);

        // The stub logs "purchase asked" at the start of every purchaseProduct call, so its
        // absence shows that no purchase was started.
        Assert.DoesNotContain("purchase asked", log.ToString());
    }

    [Fact]
    public void ShopUIButtonsBuyPacksAndCloseTheShop()
    {
        Scene scene = Open();
        GoogleIAB.testPaysForPurchases = true;

        scene.shop.OnButtonClick(3);
        scene.shop.OnButtonClick(42);
        Assert.Equal(30000, StaticVariables._scoreVal);
        // Splitting gives one more part than the phrase occurs, so 2 means exactly one of the two
        // calls started a purchase.
        Assert.Equal(2, log.ToString().Split("purchase asked").Length);

        scene.shop.OnButtonClick(100);
        Assert.False(scene.gunSelection.shopUI.activeInHierarchy);
    }

    [Fact]
    public void PaidPurchaseIsGrantedSavedAndHidden()
    {
        Scene scene = Open();
        GoogleIAB.testPaysForPurchases = true;

        Tap(scene, scene.shop.Btn_Buy_NoAds);
        Tap(scene, scene.shop.Btn_Buy_UnlockAllLevels_Shop);

        Assert.Equal("true", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
        Assert.False(scene.shop.Btn_Buy_NoAds.gameObject.activeInHierarchy);
        Assert.Equal(15, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Equal(15, PlayerPrefs.GetInt("UnlockedLevels1"));
        Assert.False(scene.shop.Btn_Buy_UnlockAllLevels_Shop.gameObject.activeInHierarchy);
    }

    [Fact]
    public void UnpaidPurchaseChangesNothingAndAsksForTheInventoryAgain()
    {
        Scene scene = Open();
        // Drops the startup output, so the assertions below see only what the tap printed.
        log.GetStringBuilder().Clear();

        Tap(scene, scene.shop.Btn_Buy_MiniPack);

        Assert.Equal(0, PlayerPrefs.GetInt("ScoreVal"));
        Assert.Equal(0, StaticVariables._scoreVal);
        // The two stub lines must be adjacent: the failed purchase is followed at once by an
        // inventory query for 11 skus.
        Assert.Contains("answered unpaid" + Environment.NewLine + "GoogleIAB: inventory asked for 11 skus", log.ToString());
    }

    [Fact]
    public void UnlockAllGunsButtonsBuyEveryGun()
    {
        Scene scene = Open("GunSelection");
        // The offer script sits on the GunSelection object, so it is found there and not through a
        // field of Scene.
        UnlockALLLevelsAndGuns offer = scene.gunSelection.GetComponent<UnlockALLLevelsAndGuns>();

        Tap(scene, offer.Btn_Buy_UnlockAll);
        // Unpaid, the starting pattern from Scene stays in place: the first lock is hidden and the
        // other five are shown.
        Assert.Equal(new[] { false, true, true, true, true, true }, Array.ConvertAll(scene.gunSelection.gunLocks, gunLock => gunLock.activeInHierarchy));
        Assert.Contains("unlockallguns answered unpaid", log.ToString());

        GoogleIAB.testPaysForPurchases = true;
        // The side popup button is a second way to buy every gun; once it is paid, the flags are
        // all ones and every lock hides.
        Tap(scene, offer.Btn_Buy_UnlockAllSidePopUp);
        Assert.Equal("1_1_1_1_1_1", PlayerPrefs.GetString("UnlockedGuns"));
        Assert.All(scene.gunSelection.gunLocks, gunLock => Assert.False(gunLock.activeInHierarchy));
    }

    [Fact]
    public void AdsShowOnAndroidUntilNoAdsIsBought()
    {
        Scene scene = Open();
        // On Android both page ads go through Appodeal, whose stub logs the page name.
        Assert.Contains("ad for page " + gameConfigs.MENU_page, log.ToString());
        Assert.Contains("ad for page " + gameConfigs.INGAME_page, log.ToString());

        GoogleIAB.testPaysForPurchases = true;
        Tap(scene, scene.shop.Btn_Buy_NoAds);
        // Opening again replaces the log, so only the second startup is checked, while NoAdsDone
        // from the purchase stays in PlayerPrefs.
        Open();
        Assert.DoesNotContain("Appodeal", log.ToString());

        // Clearing PlayerPrefs removes NoAdsDone, so ads are allowed again, and on WindowsPlayer
        // the PC messages are expected in place of Appodeal calls.
        PlayerPrefs.DeleteAll();
        Open(platform: RuntimePlatform.WindowsPlayer);
        Assert.Contains("Menu Ad is Calling In PC", log.ToString());
        Assert.Contains("InGame Ad is Calling In PC", log.ToString());
        Assert.DoesNotContain("Appodeal", log.ToString());
    }
}
