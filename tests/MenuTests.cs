using Observer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Waits add up within a test, so each timing check is the sum of all earlier waits.
/// </summary>
public class MenuTests : HostTest
{
    [Fact]
    public void LoadingCountsDotsThenShowsAnInterstitialAndOpensMenu()
    {
        Assert.Contains("ad: banner hidden", Printed);
        Assert.Contains("LoadText text=\"LOADING \"", Run("wait 3", "show"));
        Assert.Contains("LoadText text=\"LOADING .\"", Run("wait 0.5", "show"));
        // After 3 + 0.5 + 2.4 = 5.9 s the menu must not have opened yet.
        Assert.DoesNotContain("scene Menu", Run("wait 2.4"));
        // 0.2 s more reaches 6.1 s, and the interstitial must be logged directly before the scene
        // change.
        string opened = Run("wait 0.2");
        Assert.Contains("ad: interstitial shown\nscene Menu", opened);
    }

    [Fact]
    public void MenuPlayShowsTheLoadPopupThenSelectLevel()
    {
        // At 6.1 s the menu's fade overlay is still up.
        Assert.Contains("\nshadowGame\n", Run("wait 6.1", "show"));
        // By 7.0 s the overlay is gone, which is why later tests wait 7 s before clicking.
        Assert.DoesNotContain("\nshadowGame\n", Run("wait 0.9", "show"));
        Assert.Contains("\npopupLoadScene\n", Run("click MenuManager ClickBtnPlay", "show"));
        // The load popup holds for 2 s: 1.9 s is too early and 2.0 s is enough.
        Assert.DoesNotContain("scene SelectLevel", Run("wait 1.9"));
        Assert.Contains("scene SelectLevel", Run("wait 0.1"));
    }

    [Fact]
    public void MenuShopFadesThenOpensShop()
    {
        string clicked = Run("wait 7", "click MenuManager ClickBtnShop", "show");
        Assert.Contains("\nshadowGame\n", clicked);
        Assert.Contains("listAudioSource[1] played=listAudioClip[1]", clicked);
        // The shop must open between 0.65 and 0.75 s after the click.
        Assert.DoesNotContain("scene Shop", Run("wait 0.65"));
        Assert.Contains("scene Shop", Run("wait 0.1"));
    }

    [Fact]
    public void SettingsOpenAndCloseRestoringTime()
    {
        ToGamePlay();
        Run("click PopupPause ClickBtnPause", "click PopupPause ClickBtnSetting");
        Assert.Contains("\npopupSetting\n", Run("show"));
        // Settings opened over a paused fight keep time frozen.
        Assert.Equal(0, Time.timeScale);
        Run("click PopupSettingController ClickBtnExit", "wait 0.1");
        // Closing settings restores scale 1 and also removes the pause shadow.
        Assert.Equal(1, Time.timeScale);
        string shown = Run("show");
        Assert.DoesNotContain("\npopupSetting\n", shown);
        Assert.DoesNotContain("\nshadow\n", shown);
    }

    [Fact]
    public void ExitHidesPopupsAndNoBringsThemBack()
    {
        Run("wait 7", "click PopupSettingController ClickBtnSetting");
        // Escape swaps the settings popup for the exit popup, and No must bring settings back.
        string exit = Run("key Escape", "show");
        Assert.Contains("\npopupExit\n", exit);
        Assert.DoesNotContain("\npopupSetting\n", exit);
        string no = Run("click PopupExitController ClickBtnNo", "wait 0.1", "show");
        Assert.DoesNotContain("\npopupExit\n", no);
        Assert.Contains("\npopupSetting\n", no);
    }

    [Fact]
    public void ExitYesShowsAnInterstitialAndThanksThenQuits()
    {
        Run("wait 7", "click PopupExitController ClickBtnExit");
        string yes = Run("click PopupExitController ClickBtnYes", "show");
        Assert.Contains("ad: interstitial shown", yes);
        Assert.Contains("\nThankYou\n", yes);
        Assert.DoesNotContain("quit", Run("wait 1.9"));
        // Execute returning false marks the quit, 1.9 to 2.1 s after Yes.
        Assert.False(Host.Execute("wait 0.2"));
        Assert.EndsWith("quit\n", Printed);
    }

    [Fact]
    public void ExitPausesAFight()
    {
        ToGamePlay();
        Run("click PopupPause ClickBtnPause", "click PopupPause ClickBtnExit");
        Assert.Equal(0, Time.timeScale);
        string shown = Run("wait 0.5", "show");
        // Checked 0.5 s in, so any scale-in has finished while time stays frozen.
        Assert.Equal(new Vector3(1, 1, 1), Find("popupExit").transform.localScale);
        Assert.Contains("\npopupExit\n", shown);
        Assert.DoesNotContain("\npopup\n", shown);
        // No gives back the pause, and under no pause the running game.
        Assert.Contains("\npopup\n", Run("click PopupExitController ClickBtnNo", "wait 0.1", "show"));
        Assert.Equal(0, Time.timeScale);
        // When exit is reached from a running fight rather than the pause, No must set time back
        // to 1.
        Run("click PopupPause ClickBtnResume", "key Escape", "click PopupExitController ClickBtnNo");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void APostReachesOnlyTheListenersOfItsId()
    {
        ToShop();
        // The starting 100 coins plus 50 must show as 150$.
        Post(EventID.OnChangeCoin, 50);
        string shown = Run("show");
        Assert.Contains("txtCoin text=\"150$\"", shown);
        Assert.Contains("txtName text=\"Aster\"", shown);
        Assert.Contains("listAudioSource[1] played=listAudioClip[3]", shown);
    }

    [Fact]
    public void ADestroyedCoinManagerHearsNoMore()
    {
        ToShop();
        Object.Destroy(CoinManager.Instance.gameObject);
        // The destroyed manager must not be called, so the coins stay at their starting 100.
        Post(EventID.OnChangeCoin, 50);
        Assert.Equal(100, Coin.coin);
    }

    [Fact]
    public void InstanceAfterASceneLoadIsTheNewScenesObject()
    {
        ToShop();
        CoinManager shopCoins = CoinManager.Instance;
        EventDispatcher shopEvents = EventDispatcher.Instance;
        Run("click ShopManager ClickBtnBack", "wait 1.8", "click MenuManager ClickBtnShop", "wait 0.8");
        // The old Instance was destroyed with its scene and compares equal to null.
        Assert.True(shopCoins == null);
        Assert.NotSame(shopCoins, CoinManager.Instance);
        Assert.Same(Find("CoinManager").GetComponent<CoinManager>(), CoinManager.Instance);
        Assert.NotSame(shopEvents, EventDispatcher.Instance);
        Post(EventID.OnChangeCoin, 5);
        // 100 + 5 shows that the new scene's text is the one being updated.
        Assert.Equal("105$", Find("txtCoin").GetComponent<Text>().text);
    }
}
