// The start: plays Unity's part (scene, taps) and the plugin's (answers).
using System;
using Game.Character.CharacterController;
using Game.Items;
using Game.Shop;
using Game.UI;
using Game.Weapons;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene from components, then runs a fixed script of menu actions, offers and
/// taps, printing after each step the yes/no panel's state and text and the plugin calls recorded
/// since the last print. BuildScene must run first, because each AddComponent runs Awake, which
/// fills the static Instance fields that Main, Reward, Tap and Show read. Show clears the recorded
/// calls, so each printed list covers one step.
/// </summary>
public static class Program
{
    // The menu scene, as its scene file would build it.
    public static UIMenu BuildScene()
    {
        var menu = new GameObject("UIMenu").AddComponent<UIMenu>();
        menu.PanelManager = menu.gameObject.AddComponent<MenuPanelManager>();
        menu.SceneController = menu.gameObject.AddComponent<LoadSceneController>();
        menu.SceneController.SceneName = "Game";
        menu.LoadingPanel = new GameObject("LoadingPanel").AddComponent<Animator>();
        menu.LoadingPanel.gameObject.SetActive(false);
        menu.Background1 = new GameObject("Background1");
        menu.Background2 = new GameObject("Background2");
        // Starts hidden; step 1 prints both flags, and the tests expect them to be swapped after
        // Yes on a new game.
        menu.Background2.SetActive(false);

        var panel = new GameObject("UniversalYesNoPanel").AddComponent<UniversalYesNoPanel>();
        panel.Title = new GameObject("Title").AddComponent<Text>();
        panel.Text = new GameObject("Text").AddComponent<Text>();
        panel.NoButton = new GameObject("No");

        var players = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        players.Player = players.gameObject.AddComponent<Player>();
        players.WeaponController = players.gameObject.AddComponent<WeaponController>();
        players.WeaponController.AmmoText = new GameObject("AmmoText").AddComponent<Text>();
        WqMenu.rangedWeapon = players.gameObject.AddComponent<RangedWeapon>();

        // The tests expect the add-ammo reward to give item -2720466, so it must be in the list
        // for GetItem to find it.
        new GameObject("ItemsManager").AddComponent<ItemsManager>().Items.Add(new Item { Id = -2720466 });
        new GameObject("ShopManager").AddComponent<ShopManager>();
        return menu;
    }

    public static void Main(string[] args)
    {
        // The plugin's answer to getAdsCtr, read when WqMenu starts: a first argument replaces the
        // default 2, and int.Parse throws on text that is not a whole number.
        AndroidJavaClass.Answers["getAdsCtr"] = args.Length > 0 ? int.Parse(args[0]) : 2;
        var menu = BuildScene();
        var panel = UniversalYesNoPanel.Instance;
        var players = PlayerManager.Instance;
        PlayerPrefs.SetInt("Level", 3);
        menu.StartNewGame(); Show("1. New game"); Tap(panel.No);
        var saved = PlayerPrefs.GetInt("Level");
        // saved is read between the two offers, so the line shows the level after No (still 3)
        // next to the level after Yes.
        menu.StartNewGame(); Tap(panel.Yes); Show($"   No: saved level {saved}; Yes: saved level {PlayerPrefs.GetInt("Level")}, scene {SceneManager.activeSceneName}, backgrounds {menu.Background1.activeSelf}/{menu.Background2.activeSelf}");
        menu.CloseApplication(); Show("2. Exit through the plugin");
        menu.LocalCloseApp(); Tap(panel.No); Show("3. Exit, No: playing " + Application.isPlaying);
        menu.LocalCloseApp(); Tap(panel.Yes); Show("   Yes: playing " + Application.isPlaying);
        // The second call is there to show that it adds no second object and no second round of
        // start-up calls.
        WqMenu.CreateInstance(); WqMenu.CreateInstance(); Show("4. Offers started twice, ads_ctr " + WqMenu.ads_ctr);
        var wq = WqMenu.mInstance;
        WqMenu.showLibao = true;
        // Puts the click at x 980 (Screen.width 1280 minus 300), y 280, where the tests expect the
        // reward button; OnGUI draws it only while showLibao is true.
        GUI.click = (Screen.width - 300, 280);
        Show("5. Reward button clicked"); wq.OnGUI();
        players.Player.Health = 0;
        Reward("6. Revive", wq.showDialogRevive);
        Console.WriteLine($"   dead {players.Player.IsDead}, health {players.Player.Health}");
        WqMenu.XGQIsOk = true;
        Reward("7. Add ammo", wq.showDialogAddAmmo);
        Reward("   Not enough ammo", wq.showDialogNotEnoughAmmo);
        ShopManager.Instance.Stock.TryGetValue(-2720466, out var given);
        Console.WriteLine($"   item -2720466 given {given}, ammo text {players.WeaponController.AmmoText.text}");
        Reward("8. Free gems", wq.showDialogFreeGem);
        Reward("9. Gems for an ad", wq.showDialogAdsGem);
        Reward("10. Buy com.iap.money400", () => wq.showDialogBuyGem("com.iap.money400"));
        // Not passed through Reward: no ad answer follows the Yes, so the print shows what Yes
        // alone posted.
        wq.showDialogAdsGem("com.iap.money800"); Tap(panel.Yes); Show("11. Buy com.iap.money800 or an ad, Yes");
        wq.onRewardFailed(); Show("12. onRewardFailed");
        WqMenu.LogString("13. a logged line");
    }

    // An offer, its Yes, and the plugin's answers for a watched ad.
    static void Reward(string step, Action offer)
    {
        offer();
        Tap(UniversalYesNoPanel.Instance.Yes);
        WqMenu.mInstance.onRewardSuccess();
        Show(step + ", Yes, reward");
        // Sent after Show, so the print still shows an offer kept up after Yes; this answer then
        // hides it.
        WqMenu.mInstance.onRewardHodePannelOnly();
    }

    // Only a shown panel takes a tap.
    static void Tap(Action button)
    {
        // Without this check, a hidden panel's Yes or No would still run the stored callbacks.
        if (UniversalYesNoPanel.Instance.gameObject.activeSelf) button();
    }

    // A step, the panel and what the plugin got since the last step.
    static void Show(string step)
    {
        var panel = UniversalYesNoPanel.Instance;
        Console.WriteLine(step + "\n   panel: " + (panel.gameObject.activeSelf ? $"[{panel.Title.text}] {panel.Text.text}" : "hidden") + "; plugin got: " + string.Join(", ", AndroidJavaClass.Calls));
        AndroidJavaClass.Calls.Clear();
    }
}
