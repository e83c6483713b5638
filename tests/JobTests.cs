/*
 * Checks menu, offer and reward behaviour against the recorded plugin calls, the logs and the
 * panel state. The tests share static state, so they run one at a time, and the constructor resets
 * prefs, WqMenu flags and the instance, rebuilds the scene, and clears logs and calls before each
 * test. StartMenu sets the getAdsCtr answer, starts WqMenu and clears what its start-up posted.
 * Rewarded then adds an offer, a Yes and the plugin's success answer, so Posted sees only the
 * offer's own calls.
 */
using Game.Character.CharacterController;
using Game.Shop;
using Game.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    readonly UIMenu menu;
    readonly UniversalYesNoPanel panel;

    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        // Reset because the exit test leaves it false.
        Application.isPlaying = true;
        // Dropping the instance lets the next CreateInstance build a fresh one with the ads count
        // that StartMenu sets.
        WqMenu.mInstance = null;
        WqMenu.mRayDebug = WqMenu.XGQIsOk = WqMenu.showLibao = WqMenu.donotHidePanelOnYes = false;
        menu = Program.BuildScene();
        panel = UniversalYesNoPanel.Instance;
        Debug.Logs.Clear();
        AndroidJavaClass.Calls.Clear();
    }

    WqMenu StartMenu(int adsCtr)
    {
        AndroidJavaClass.Answers["getAdsCtr"] = adsCtr;
        WqMenu.CreateInstance();
        AndroidJavaClass.Calls.Clear();
        Debug.Logs.Clear();
        return WqMenu.mInstance;
    }

    bool Shown => panel.gameObject.activeSelf;
    /// <summary>
    /// Compares the whole ordered list of plugin calls made since the last clear.
    /// </summary>
    static void Posted(params string[] calls) => Assert.Equal(calls, AndroidJavaClass.Calls);

    // An offer with ads on, its Yes, and the plugin's answer for a watched ad.
    WqMenu Rewarded(System.Action<WqMenu> offer)
    {
        var wq = StartMenu(2);
        offer(wq);
        panel.Yes();
        wq.onRewardSuccess();
        return wq;
    }

    [Fact]
    public void NewGame_NoChangesNothing_YesWipesSavesAndLoadsTheGame()
    {
        PlayerPrefs.SetInt("Level", 3);
        menu.StartNewGame();
        Assert.Equal("新的游戏", panel.Title.text);
        Assert.Contains("之前的所有游戏进度将被删除", panel.Text.text);
        panel.No();
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        menu.StartNewGame();
        panel.Yes();
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        Assert.True(menu.LoadingPanel.gameObject.activeSelf && menu.LoadingPanel.GetBool("Open"));
        Assert.Equal("Game", SceneManager.activeSceneName);
        Assert.False(menu.Background1.activeSelf);
        Assert.True(menu.Background2.activeSelf);
    }

    [Fact]
    public void CloseApplication_LogsAndPostsOnGameExit()
    {
        menu.CloseApplication();
        Assert.Contains("UIMenu - CloseApplication - base.name = UIMenu", Debug.Logs);
        Posted("onGameExit()");
    }

    [Fact]
    public void LocalCloseApp_QuitsOnlyOnYes()
    {
        menu.LocalCloseApp();
        panel.No();
        Assert.True(Application.isPlaying);
        menu.LocalCloseApp();
        panel.Yes();
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void StartingTheMenu_MakesOneLastingObject_RewardButtonOnlyOnADirectCall()
    {
        AndroidJavaClass.Answers["getAdsCtr"] = 2;
        WqMenu.CreateInstance();
        WqMenu.CreateInstance();
        // The second CreateInstance adds nothing to this list.
        Posted("getAdsCtr()", "postShowBanner()", "handleDropOrder()", "postShowRewardButton()");
        Assert.Equal("WqMenu", WqMenu.mInstance.name);
        Assert.True(WqMenu.mInstance.gameObject.keptOnLoad);
        WqMenu.mInstance = null;
        Application.isPlaying = false;
        WqMenu.debugRaycast = true;
        Assert.Null(WqMenu.mInstance);
        Application.isPlaying = true;
        // On this path the last posted call is handleDropOrder, with no reward-button call after
        // it, unlike CreateInstance.
        WqMenu.debugRaycast = true;
        Assert.Equal("handleDropOrder()", AndroidJavaClass.Calls[^1]);
    }

    [Fact]
    public void RewardButton_IsDrawnOnlyWithShowLibao_AndLogsItsClick()
    {
        var wq = StartMenu(2);
        // The click at 980, 280 can only hit the reward button; without showLibao, OnGUI logs
        // nothing at all.
        GUI.click = (Screen.width - 300, 280);
        wq.OnGUI();
        Assert.Empty(Debug.Logs);
        WqMenu.showLibao = true;
        wq.OnGUI();
        Assert.Equal(new[] { "GUI.Button 奖励", "WqMenu - DrawTranslator - clicked - basename = WqMenu" }, Debug.Logs);
    }

    [Fact]
    public void Revive_RewardRevives_FailedAdOrNoAdsLetsThePlayerDie()
    {
        var player = PlayerManager.Instance.Player;
        player.Health = 0;
        var wq = Rewarded(wq => wq.showDialogRevive());
        // Each offer posts its own ad number: revive 1, add ammo 2, not enough ammo 3, free gem 4,
        // gems for an ad 5.
        Posted("postShowRewardAds(1)");
        Assert.False(player.IsDead);
        Assert.Equal(100, player.Health);
        // A failed ad answer lets the player die and hides the kept offer.
        wq.onRewardFailed();
        Assert.True(player.IsDead);
        Assert.False(Shown);
        // With mRayDebug set the revive offer never shows; with ads_ctr 1 it also never shows, and
        // the player dies at once.
        WqMenu.mRayDebug = true;
        wq.showDialogRevive();
        Assert.False(Shown);
        WqMenu.mRayDebug = false;
        player.IsDead = false;
        WqMenu.ads_ctr = 1;
        wq.showDialogRevive();
        Assert.True(player.IsDead);
        Assert.False(Shown);
    }

    [Fact]
    public void AmmoOffers_RewardGivesTheAmmoItemOrAdds200()
    {
        WqMenu.XGQIsOk = true;
        // 5 plus the 200 from the reward gives the 205 checked below.
        WqMenu.rangedWeapon.AmmoContainer.AmmoCount = 5;
        Rewarded(wq => wq.showDialogAddAmmo());
        Posted("postShowRewardAds(2)");
        Assert.Equal(1, ShopManager.Instance.Stock[-2720466]);
        Assert.Equal(1, PlayerPrefs.GetInt("Item-2720466"));
        Rewarded(wq => wq.showDialogNotEnoughAmmo());
        Posted("postShowRewardAds(3)");
        Assert.Equal("205", PlayerManager.Instance.WeaponController.AmmoText.text);
    }

    [Fact]
    public void AmmoAndFreeGemOffers_ShowNothingWhileAGateIsClosed()
    {
        // The ammo offers are tried with XGQIsOk false, then all three offers with mRayDebug true,
        // then with ads_ctr 1; none of these shows the panel.
        var wq = StartMenu(2);
        wq.showDialogAddAmmo();
        wq.showDialogNotEnoughAmmo();
        WqMenu.XGQIsOk = WqMenu.mRayDebug = true;
        wq.showDialogAddAmmo();
        wq.showDialogNotEnoughAmmo();
        wq.showDialogFreeGem();
        WqMenu.mRayDebug = false;
        WqMenu.ads_ctr = 1;
        wq.showDialogAddAmmo();
        wq.showDialogNotEnoughAmmo();
        wq.showDialogFreeGem();
        Assert.False(Shown);
    }

    [Fact]
    public void FreeGem_RewardPostsTheFreePurchase()
    {
        Rewarded(wq => wq.showDialogFreeGem());
        Posted("postShowRewardAds(4)", "postBuy(com.iap.moneyfree)");
    }

    [Fact]
    public void AdsGem_WithoutAdsPostsAtOnce_WithAdsAfterTheReward()
    {
        // With getAdsCtr 0, the gems-for-an-ad offer skips the panel and posts the purchase at
        // once.
        StartMenu(0).showDialogAdsGem();
        Assert.False(Shown);
        Posted("postBuy(com.iap.moneyads)");
        WqMenu.mInstance = null;
        Rewarded(wq => wq.showDialogAdsGem());
        Posted("postShowRewardAds(5)", "postBuy(com.iap.moneyads)");
    }

    [Fact]
    public void BuyGem_WithAdsOffersTheAd_WithoutShowsThePriceOrNothing()
    {
        var wq = StartMenu(2);
        wq.showDialogBuyGem("com.iap.money400");
        Assert.Contains("点击广告直接获取钻石", panel.Text.text);
        panel.No();
        // With ads off, an unknown product shows nothing, while a known one shows its price text,
        // and Yes posts its purchase.
        WqMenu.ads_ctr = 0;
        wq.showDialogBuyGem("com.iap.unknown");
        Assert.False(Shown);
        wq.showDialogBuyGem("com.iap.money400");
        Assert.Equal("支付10元购买1375宝石", panel.Text.text);
        panel.Yes();
        Assert.False(Shown);
        Posted("postBuy(com.iap.money400)");
    }

    [Fact]
    public void AdsGemForAnItem_WithoutAnAdShowsThePriceAndPostsTheItem()
    {
        // With getAdsCtr 1, no ad is offered for this product: the price shows, and Yes posts the
        // product.
        var wq = StartMenu(1);
        wq.showDialogAdsGem("com.iap.money200");
        Assert.Equal("支付6元购买500宝石", panel.Text.text);
        panel.Yes();
        Posted("postBuy(com.iap.money200)");
    }

    [Fact]
    public void RateInAds_NeverForZeroOneOrOutOfRange()
    {
        var wq = StartMenu(0);
        // 6 is a count out of range; 0, 1 and 6 must each give false on all 100 tries.
        foreach (var adsCtr in new[] { 0, 1, 6 })
        {
            WqMenu.ads_ctr = adsCtr;
            for (var i = 0; i < 100; i++)
                Assert.False(wq.rateInAds());
        }
    }

    [Fact]
    public void PluginAnswer_HidesAnOfferKeptAfterYes_Once()
    {
        var wq = Rewarded(wq => wq.showDialogFreeGem());
        Assert.True(Shown && WqMenu.donotHidePanelOnYes);
        // The plugin's hide answer takes down the offer kept up after Yes.
        wq.onRewardHodePannelOnly();
        Assert.False(Shown);
        menu.LocalCloseApp();
        // A plain panel shown afterwards, the exit question, survives both a failed answer and a
        // hide answer, so the hide acts only once per kept offer.
        wq.onRewardFailed();
        wq.onRewardHodePannelOnly();
        Assert.True(Shown);
    }

    [Fact]
    public void LogString_LogsTheText()
    {
        WqMenu.LogString("a line");
        Assert.Equal(new[] { "a line" }, Debug.Logs);
    }
}
