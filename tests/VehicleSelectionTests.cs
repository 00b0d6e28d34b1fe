/*
 * Exercises the vehicle selection page: browsing by category and upgrade, buying with saved coins,
 * equipping, unlocking all tools or one by five videos, the coin video reward, the discount offer
 * and leaving the page. Unlock state is read from per-category pref strings holding one 0 or 1 per
 * tool. The buy button's state is its GameObject name, read from the manager's g_BuyButton field.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleSelectionTests : GameTest
{
    static VehicleSelectionManager Manager => VehicleSelectionManager.Instance;
    /// <summary>
    /// The name switches between Buy, Equip and UnEquip to show the current tool's state.
    /// </summary>
    static string BuyButton => Get<GameObject>(Manager, "g_BuyButton").name;

    /// <summary>
    /// Waits 1.6 seconds by default; 0.1 is passed where only a purchase or equip change is
    /// checked.
    /// </summary>
    static void Tap(string button, float wait = 1.6f)
    {
        Send("VehicleSelectionManager", "OnButtonClick", button);
        Run(wait);
    }

    [Fact]
    public void BrowsingShowsOneToolAtATimeThroughNextUpgradesAndCategories()
    {
        Load("VehicleSelectionPage");
        // At start only Tractor0 is active. Next shows Tractor1, NextUpgrade jumps to MiniTruck3,
        // and Corn_spr shows CornHarvester17 with title sprite 6.
        Assert.Equal(new[] { "Tractor0" }, Get<GameObject[]>(Manager, "g_SelectedObj").Where(g => g.activeSelf).Select(g => g.name));
        Assert.Equal("_TitleArray0", Find("_Title").GetComponent<SpriteRenderer>().sprite.name);
        Tap("Next");
        Assert.True(Find("Tractor1").activeSelf);
        Assert.False(Find("Tractor0").activeSelf);
        Tap("NextUpgrade");
        Assert.True(Find("MiniTruck3").activeSelf);
        Tap("Corn_spr");
        Assert.True(Find("CornHarvester17").activeSelf);
        Assert.Equal("_TitleArray6", Find("_Title").GetComponent<SpriteRenderer>().sprite.name);
        Tap("PrevUpgrade");
        Assert.True(Find("WheatHarvester14").activeSelf);
        Tap("Prev");
        Assert.True(Find("Trailer13").activeSelf);
        Assert.False(Find("CornHarvester17").activeSelf);
    }

    [Fact]
    public void BuyingUnlocksAndEquipsWhenCoinsSufficeElseOpensTheShop()
    {
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 1500);
        Load("VehicleSelectionPage");
        Tap("Plower_spr");
        Tap("Next");
        // The second plower costs 1000: 1500 coins drop to 500, its flag in "110" turns on, and
        // the button shows UnEquip.
        Tap("Buy", 0.1f);
        Assert.Equal(500, Coins);
        Assert.Equal("110", PlayerPrefs.GetString("EnabledPlowersString"));
        Assert.Equal("UnEquip", BuyButton);

        Tap("Next");
        // With 500 left the third plower cannot be bought, so the shop opens and coins, flags and
        // button stay unchanged.
        Tap("Buy", 0.1f);
        Assert.True(Find("ShopPage").activeSelf);
        Assert.Equal(500, Coins);
        Assert.Equal("110", PlayerPrefs.GetString("EnabledPlowersString"));
        Assert.Equal("Buy", BuyButton);
    }

    [Fact]
    public void TheSecondTractorCostsItsOwnPrice()
    {
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 3000);
        Load("VehicleSelectionPage");
        Tap("Next");
        Tap("Buy", 0.1f);
        // 3000 dropping to 1000 means the second tractor costs 2000, twice the second plower.
        Assert.Equal(1000, Coins);
        Assert.Equal("110", PlayerPrefs.GetString("EnabledTractorsString"));
    }

    [Fact]
    public void ABoughtToolIsStillUnlockedOnTheNextVisit()
    {
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 1500);
        Load("VehicleSelectionPage");
        Tap("Plower_spr");
        Tap("Next");
        Tap("Buy", 0.1f);
        Load("VehicleSelectionPage");
        Tap("Plower_spr");
        Tap("Next");
        // After a reload the bought plower shows Equip rather than Buy.
        Assert.Equal("Equip", BuyButton);
    }

    [Fact]
    public void EquipAndUnequipChooseTheToolThatPlayTakesIntoTheGame()
    {
        PlayerPrefs.SetString("EnabledPlowersString", "110");
        Load("VehicleSelectionPage");
        Tap("Plower_spr");
        // With "110" preset, plower 0 opens as the equipped one. Equipping plower 1 and then
        // playing stores 1 in iPlowerID.
        Assert.Equal("UnEquip", BuyButton);
        Tap("Next");
        Assert.Equal("Equip", BuyButton);
        Tap("Equip", 0.1f);
        Assert.Equal("UnEquip", BuyButton);
        Tap("UnEquip", 0.1f);
        Assert.Equal("Equip", BuyButton);
        Tap("Equip", 0.1f);
        Tap("Play", 0.1f);
        Assert.Equal(1, GlobalVariables.iPlowerID);
    }

    [Fact]
    public void UnlockAllOpensEveryToolAndIsRememberedOnTheNextStart()
    {
        Load("VehicleSelectionPage");
        Send("VehicleSelectionManager", "OnUnloackAllvehiclesClick");
        Assert.Equal("111", PlayerPrefs.GetString("EnabledCornHarvesterString"));
        Assert.Equal("11", PlayerPrefs.GetString("EnabledMiniTruckString"));
        Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sUnlockAllVehicles));
        Assert.False(Find("_unlockAllVehiclesButton").activeSelf);

        // Breaking one flag string after unlocking all shows that the saved unlock-all flag
        // restores every string to ones on the next load.
        PlayerPrefs.SetString("EnabledSeedersString", "100");
        Load("VehicleSelectionPage");
        Assert.Equal("111", PlayerPrefs.GetString("EnabledSeedersString"));
        Assert.False(Find("_unlockAllVehiclesButton").activeSelf);
    }

    [Fact]
    public void FiveVideosUnlockTheSecondTractor()
    {
        Load("VehicleSelectionPage");
        Tap("Next");
        // The second tractor starts behind the five-video panel with the buy button hidden. The
        // unlock message sets its flag and shows Equip.
        Assert.True(Find("Videos_5").activeSelf);
        Assert.False(Get<GameObject>(Manager, "g_BuyButton").activeSelf);
        Send("VehicleSelectionManager", "Watch5VideosUnlock");
        Assert.Equal("110", PlayerPrefs.GetString("EnabledTractorsString"));
        Assert.False(Find("Videos_5").activeSelf);
        Assert.Equal("Equip", BuyButton);
    }

    [Fact]
    public void TheVideoRewardAdds500Coins()
    {
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 300);
        Load("VehicleSelectionPage");
        Send("VehicleSelectionManager", "Add500Coins_Video");
        Assert.Equal(800, Coins);
        Assert.Equal("800", Text("_gCoinCount"));
    }

    [Fact]
    public void TheDiscountOfferShowsEveryThirdVisitAndBuysNothingUnpaid()
    {
        PlayerPrefs.SetString("product7", "$1.99");
        Load("VehicleSelectionPage");
        Run(2.1f);
        Assert.True(Find("DiscountPopUp").activeSelf);
        Assert.Equal("$1.99", Text("OfferPrice"));
        Assert.Equal("BUY", Text("BeforePrice"));
        string said = Output(() => Send("DiscountPopUp", "OnOfferClick"));
        Assert.Contains("product 7 unpaid", said);
        Assert.False(Find("DiscountPopUp").activeSelf);
        Assert.Equal(0, Coins);

        // The popup showed on the first visit and must show again only on the fourth, so visits 2
        // and 3 stay empty.
        for (int visit = 2; visit <= 4; visit++)
        {
            Load("VehicleSelectionPage");
            Run(2.1f);
            Assert.Equal(visit == 4, Find("DiscountPopUp").activeSelf);
        }
    }

    [Fact]
    public void PlayAndBackGoThroughTheLoadingScene()
    {
        Load("VehicleSelectionPage");
        Tap("Play", 0.6f);
        Assert.Equal("GameScene", GlobalVariables.sSceneToBeLoaded);
        // Play records GameScene as the scene to load and ends in GameScene at build index 4,
        // while Back ends in MenuScene.
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Equal(4, Application.loadedLevel);

        Load("VehicleSelectionPage");
        Tap("Back", 0.6f);
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }
}
