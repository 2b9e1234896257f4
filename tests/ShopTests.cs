using UnityEngine;
using Xunit;

public class ShopTests : HostTest
{
    [Fact]
    public void ShopOpensOnTheActiveFreeCard()
    {
        // With nothing saved, coins start at 100 and card 0 is free and active.
        ToShop();
        string shown = Run("show");
        Assert.Contains("txtCoin text=\"100$\"", shown);
        Assert.Contains("txtName text=\"Aster\"\ntxtPrice text=\"FREE\"\ntxtValueAttack text=\"30\"\ntxtValueDefence text=\"10\"\ntxtValueHp text=\"1000\"\ntxtValueMana text=\"100\"", shown);
        // Only card 0 shows its unlocked sprite.
        Assert.Contains("listCard[0] sprite=listImgCard[0]\nlistCard[1] sprite=listImgLockCard[1]", shown);
        Assert.Contains("\nlistSkinCharacter[0]\nButtonActive\n", shown);
    }

    [Fact]
    public void SwipesMoveBetweenCardsWithinTheCards()
    {
        ToShop();
        // A right-to-left drag moves to the next card, and a left-to-right drag moves to the
        // previous one.
        string next = Run("drag 900 360 300 360 0.3", "show");
        Assert.Contains("txtName text=\"Bramble\"\ntxtPrice text=\"1000 $\"", next);
        Assert.Contains("\nlistSkinCharacter[1]\nButtonBuy\n", next);
        Assert.Contains("txtName text=\"Cinder\"", Run("drag 900 360 300 360 0.3", "show"));
        Assert.Contains("txtName text=\"Bramble\"", Run("drag 300 360 900 360 0.3", "show"));
        Assert.Contains("txtName text=\"Aster\"", Run("drag 300 360 900 360 0.3", "drag 300 360 900 360 0.3", "show"));
        // Six swipes from card 0 would reach 6, so staying at 5 shows the index stops there.
        for (int i = 0; i < 6; i++) Run("drag 900 360 300 360 0.3");
        Assert.Equal(5, ShopManager.Instance.idCardShow);
        // A mostly vertical drag must not change the card.
        Run("drag 600 100 500 600 0.3");
        Assert.Equal(5, ShopManager.Instance.idCardShow);
    }

    [Fact]
    public void BuyingOwnsTheCardForItsPrice()
    {
        PlayerPrefs.SetInt("Coin", 5000);
        ToShop();
        // Card 1 costs 1000, so 5000 leaves 4000.
        string bought = Run("drag 900 360 300 360 0.3", "click ShopManager ClickBtnBuy", "show");
        Assert.Contains("txtCoin text=\"4000$\"", bought);
        Assert.Contains("listCard[1] sprite=listImgCard[1]", bought);
        Assert.Contains("\nButtonSelect\n", bought);
        Assert.Contains("listAudioSource[2] played=listAudioClip[4]", bought);
        // Status 1 is saved under the key prefix followed by the card index.
        Assert.Equal(1, PlayerPrefs.GetInt("ShopManagerlistIdStatusCard1"));
        Assert.Equal(4000, Coin.coin);
    }

    [Fact]
    public void BuyingWithTooFewCoinsChangesNothing()
    {
        ToShop();
        // 100 is below the price, so coins, lock sprite, button and saved key all stay unchanged,
        // and a different sound plays.
        string refused = Run("drag 900 360 300 360 0.3", "click ShopManager ClickBtnBuy", "show");
        Assert.Contains("txtCoin text=\"100$\"", refused);
        Assert.Contains("listCard[1] sprite=listImgLockCard[1]", refused);
        Assert.Contains("\nButtonBuy\n", refused);
        Assert.Contains("listAudioSource[1] played=listAudioClip[1]", refused);
        Assert.False(PlayerPrefs.HasKey("ShopManagerlistIdStatusCard1"));
        Assert.Equal(100, Coin.coin);
    }

    [Fact]
    public void SelectingACardDemotesTheActiveOneAndTheNextFightUsesIt()
    {
        PlayerPrefs.SetInt("Coin", 5000);
        ToShop();
        Assert.Contains("\nButtonActive\n", Run("drag 900 360 300 360 0.3", "click ShopManager ClickBtnBuy", "click ShopManager ClickBtnSelect", "show"));
        // Status 1 means owned and 2 means active, and selecting sets the previously active card
        // back to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("ShopManagerlistIdStatusCard0"));
        Assert.Equal(2, PlayerPrefs.GetInt("ShopManagerlistIdStatusCard1"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShopManageridSelectCard"));
        Assert.Contains("\nButtonSelect\n", Run("drag 300 360 900 360 0.3", "show"));
        // The selected index carries into level select and into the fight's spawn and icon.
        Assert.Contains("\nlistFrameMC[1]\n", Run("click ShopManager ClickBtnBack", "wait 1.8", "click MenuManager ClickBtnPlay", "wait 2", "show"));
        string fight = Run("wait 5.3", "show");
        Assert.Contains("listMain[1](Clone) at=", fight);
        Assert.Contains("iconMainCharacter fill=1 sprite=listIconMain[1]", fight);
    }

    [Fact]
    public void SavedStatusesAreLoadedOverTheDefaults()
    {
        // A saved status overrides the default for that card only.
        PlayerPrefs.SetInt("ShopManagerlistIdStatusCard3", 1);
        ToShop();
        string shown = Run("drag 900 360 300 360 0.3", "drag 900 360 300 360 0.3", "drag 900 360 300 360 0.3", "show");
        Assert.Contains("listCard[0] sprite=listImgCard[0]\nlistCard[1] sprite=listImgLockCard[1]\nlistCard[2] sprite=listImgLockCard[2]\nlistCard[3] sprite=listImgCard[3]", shown);
        Assert.Contains("\nButtonSelect\n", shown);
    }

    [Fact]
    public void BackFadesToMenu()
    {
        ToShop();
        Assert.Contains("\nshadowGame\n", Run("click ShopManager ClickBtnBack", "show"));
        // Back fades for about 1 s: 0.95 s is too short and 1.05 s reaches the menu.
        Assert.DoesNotContain("scene Menu", Run("wait 0.95"));
        Assert.Contains("scene Menu", Run("wait 0.1"));
    }

    [Fact]
    public void SelectLevelSlidesToTheLevelAndStartsTheFight()
    {
        Run("wait 7", "click MenuManager ClickBtnPlay", "wait 2");
        Transform frameBoss = Find("frameBoss").transform;
        // Per the next test, frames sit 1.5 units apart: level 2 ends at 4.5 and old level 3
        // starts at 6.
        Assert.Equal(0, frameBoss.position.x);
        Assert.Contains("\nlistFrameMC[0]\n", Run("show"));
        Run("wait 3");
        Assert.Equal(1.5f, frameBoss.position.x);
        // The pick effects appear at 3.1 and 3.25 s, and the fight loads between 5.05 and 5.25 s.
        Assert.Contains("\neffectPick1\n", Run("wait 0.1", "show"));
        Assert.Contains("\neffectPick\neffectPick1\n", Run("wait 0.15", "show"));
        Assert.DoesNotContain("scene GamePlay", Run("wait 1.8"));
        Assert.Contains("scene GamePlay", Run("wait 0.2"));
    }

    [Fact]
    public void SelectLevelSlidesBackWhenTheLevelWentDown()
    {
        PlayerPrefs.SetInt("SelectManageridLevel", 2);
        PlayerPrefs.SetInt("SelectManageridLevelOld", 3);
        Run("wait 7", "click MenuManager ClickBtnPlay", "wait 2");
        Transform frameBoss = Find("frameBoss").transform;
        Assert.Equal(6, frameBoss.position.x);
        Run("wait 3");
        Assert.Equal(4.5f, frameBoss.position.x);
        // After the slide the old level is overwritten with the current one.
        Assert.Equal(2, PlayerPrefs.GetInt("SelectManageridLevelOld"));
    }

    [Fact]
    public void SelectLevelBackAndShopButtons()
    {
        Run("wait 7", "click MenuManager ClickBtnPlay", "wait 2");
        Assert.Contains("scene Menu", Run("click SelectManager OnBtnBack", "wait 1.05"));
        // The extra 0.7 s lets the menu's own fade clear before Play is clicked again.
        Run("wait 0.7", "click MenuManager ClickBtnPlay", "wait 2");
        Assert.Contains("scene Shop", Run("click SelectManager OnBtnShop", "wait 1.05"));
    }
}
