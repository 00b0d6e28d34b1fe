/*
 * Checks the shop and store pages on the vehicle selection scene: hourly free cash with its minute
 * countdown, video packs that become claimable, closing the shop, and store prices read from saved
 * strings. Each test loads the scene and opens a page directly or by button. It then sends handler
 * messages and asserts on coins, prefs, button state and texts.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    static bool FreeCashOpen => Find("FreeCash").GetComponent<Button>().interactable;

    [Fact]
    public void FreeCashPaysOnceAnHourWithACountdown()
    {
        Load("VehicleSelectionPage");
        Find("ShopPage").SetActive(true);
        Assert.True(FreeCashOpen);
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // The locale changes between saving the time and reading it.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Send("ShopPage", "OnFreeCashClick");
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Assert.Equal(500, Coins);
            Assert.False(FreeCashOpen);
            Run(1.1f);
            Assert.False(FreeCashOpen);
            Assert.Equal("59", Text("MinTimer"));
        }
        finally { CultureInfo.CurrentCulture = culture; }
        // Reloading shows the used bonus stays locked, so the claim time is kept across loads.
        Load("VehicleSelectionPage");
        Find("ShopPage").SetActive(true);
        Assert.False(FreeCashOpen);

        // A claim time two hours old, written in invariant format, reopens the button at the next
        // tick and drops the timer to 0.
        PlayerPrefs.SetString("DailyBonusTime", DateTime.Now.AddHours(-2).ToString(CultureInfo.InvariantCulture));
        Run(1.1f);
        Assert.True(FreeCashOpen);
        Assert.Equal("0", Text("MinTimer"));
    }

    [Fact]
    public void AWatchedVideoPackCanBeClaimedOnce()
    {
        Load("VehicleSelectionPage");
        Find("ShopPage").SetActive(true);
        Assert.Equal("6", Text("Pack2Txt"));
        // Pack2 at 0 plus a focus event makes only the second pack claimable. Claiming it adds
        // 4000 coins and its counter goes from 6 to 4.
        PlayerPrefs.SetInt("Pack2", 0);
        Send("ShopPage", "OnApplicationFocus");
        Run(0.7f);
        Assert.True(Find("Pack2Claim").activeSelf);
        Assert.False(Find("Pack1Claim").activeSelf);
        Send("ShopPage", "Pack2ClaimClick");
        Assert.Equal(4000, Coins);
        Assert.Equal("4", Text("Pack2Txt"));
        Assert.False(Find("Pack2Claim").activeSelf);
    }

    [Fact]
    public void ClosingTheShopRefreshesTheCoinsAndStopsTheCountdown()
    {
        Load("VehicleSelectionPage");
        Find("ShopPage").SetActive(true);
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 700);
        Send("ShopPage", "OnCloseClick");
        Assert.False(Find("ShopPage").activeSelf);
        Assert.Equal("700", Text("_gCoinCount"));
        // Overwriting the timer text shows whether a countdown still writes to it after the close.
        Find("MinTimer").GetComponent<Text>().text = "stopped";
        Run(1.1f);
        Assert.Equal("stopped", Text("MinTimer"));
    }

    [Fact]
    public void TheStoreShowsSavedPricesAndSellsNothingUnpaid()
    {
        PlayerPrefs.SetString("product3", "$0.99");
        Load("VehicleSelectionPage");
        Send("VehicleSelectionManager", "OnButtonClick", "ShopButton");
        Assert.True(Find("StorePage").activeSelf);
        Assert.Equal("$0.99", Text("Mini"));
        // With no saved price for it, Maga shows BUY.
        Assert.Equal("BUY", Text("Maga"));
        Assert.Contains("product 3 unpaid", Output(() => Send("StorePage", "OnMiniClick")));
        Assert.Equal(0, Coins);
        Send("StorePage", "StoreBack");
        Assert.False(Find("StorePage").activeSelf);
    }
}
