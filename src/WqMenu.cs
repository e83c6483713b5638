/*
 * Links the game to an Android Java helper class for banner, rewarded-ad and purchase calls
 * through one component that persists across scenes. CreateInstance builds that object, reads the
 * integer mode ads_ctr from Java, and asks Java to show the banner and handle drop orders. The
 * showDialog methods check debugRaycast, ads_ctr and sometimes XGQIsOk, then open a yes/no panel.
 * Its yes handler stores current_reward_type and asks Java for a rewarded ad or a purchase.
 * onRewardSuccess, onRewardFailed and onRewardHodePannelOnly then read that shared static type to
 * decide what to grant.
 */
using System;
using UnityEngine;
using Game.Shop;
using Game.Items;
using Game.Weapons;
using Game.UI;

[AddComponentMenu ("NGUI/Internal/WqMenu")]
public class WqMenu : MonoBehaviour
{
	/// <summary>
	/// Holds the single component; CreateInstance checks it so that repeated calls create no second
	/// object.
	/// </summary>
	public static WqMenu mInstance;
	public static bool mRayDebug;
	/// <summary>
	/// Setting this to true while playing also creates the instance; while it is true, the dialog
	/// methods that check it return early or kill the player without an offer.
	/// </summary>
	public static bool debugRaycast
	{
		get
		{
			return mRayDebug;
		}
		set
		{
			mRayDebug = value;

			if (value && Application.isPlaying) 
			{
				CreateInstance ();
			}
		}
	}

	public static Rect windowRect = new Rect ();
	public static bool XGQIsOk = false;
	public static bool XGQIsShow = false;
	public static Texture2D Bg3DM = null;
	/// <summary>
	/// The load from StreamingAssets starts when the class is first touched; DrawTranslator waits
	/// for isDone before drawing.
	/// </summary>
	public static WWW BgwqWww = new WWW (Application.streamingAssetsPath + "/mywzssm/libao.png");
	public static GUIStyle Bg3DMsy = new GUIStyle ();
	public static string[] Bg3DMText = null;
	public static float[] Bg3DMA = null;
	public static float Bg3DMEndTime;
	public static float sttime;
	public static bool showLibao;
	public static int current_ID;
	public static RangedWeapon rangedWeapon;
	public static bool donotHidePanelOnYes = false;
	public static int current_reward_type = 0;
	/// <summary>
	/// CreateInstance replaces this with the value returned by getAdsCtr; the dialog methods
	/// compare it to 2, and rateInAds maps 0 to 5 to a chance.
	/// </summary>
	public static int ads_ctr = 1048044;
	public static bool isFirst = true;

	/// <summary>
	/// Only the first call creates the object, which is then kept across scene loads and records
	/// the real-time start in sttime; postShowRewardButton is skipped when debugRaycast is set.
	/// </summary>
	public static void CreateInstance ()
	{
		if (mInstance == null) 
		{
			GameObject go = new GameObject ("WqMenu");
			mInstance = go.AddComponent<WqMenu> ();
			DontDestroyOnLoad (go);

			sttime = Time.realtimeSinceStartup;
			ads_ctr = new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic<int> ("getAdsCtr");
			Debug.LogError ("WqMenu - CreateInstance - adsctr = " + ads_ctr);
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postShowBanner");
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("handleDropOrder");
			if (!debugRaycast)
				new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postShowRewardButton");
		}
	}

	public static void LogString (string text)
	{
		UnityEngine.Debug.Log (text);
	}
	public void Start ()
	{
	}

	public void Update ()
	{
	}

	public void OnGUI ()
	{
		DrawTranslator ();
	}

	/// <summary>
	/// Sets the label style and sizes both arrays from Bg3DMEndTime (20 entries each), giving every
	/// entry a text and an alpha of 1.
	/// </summary>
	static WqMenu ()
	{
		Bg3DMsy.fontSize = 18;
		Bg3DMsy.normal.textColor = Color.white;
		Bg3DMsy.alignment = 	TextAnchor.MiddleCenter;
		Bg3DMEndTime = 20;
		Bg3DMText = new string[(int)Bg3DMEndTime];
		Bg3DMA = new float[(int)Bg3DMEndTime];
		Bg3DMText [0] = " " + Application.unityVersion;
		Bg3DMText [1] = " " + Application.unityVersion;
		Bg3DMText [2] = " " + Application.unityVersion;
		Bg3DMText [3] = " " + Application.unityVersion;
		Bg3DMText [4] = "  " + Application.unityVersion;
		Bg3DMText [5] = " ";
		Bg3DMText [6] = " ";
		Bg3DMText [7] = " ";
		Bg3DMText [8] = " ";
		Bg3DMText [9] = " ";
		Bg3DMText [10] = " ";
		Bg3DMText [11] = " ";
		Bg3DMText [12] = " ";
		Bg3DMText [13] = " ";
		Bg3DMText [14] = " ";
		Bg3DMText [15] = " ";
		Bg3DMText [16] = " ";
		Bg3DMText [17] = " ";
		Bg3DMText [18] = " ";
		Bg3DMText [19] = " ";
		Bg3DMA [0] = 1;
		Bg3DMA [1] = 1;
		Bg3DMA [2] = 1;
		Bg3DMA [3] = 1;
		Bg3DMA [4] = 1;
		Bg3DMA [5] = 1;
		Bg3DMA [6] = 1;
		Bg3DMA [7] = 1;
		Bg3DMA [8] = 1;
		Bg3DMA [9] = 1;
		Bg3DMA [10] = 1;
		Bg3DMA [11] = 1;
		Bg3DMA [12] = 1;
		Bg3DMA [13] = 1;
		Bg3DMA [14] = 1;
		Bg3DMA [15] = 1;
		Bg3DMA [16] = 1;
		Bg3DMA [17] = 1;
		Bg3DMA [18] = 1;
		Bg3DMA [19] = 1;
	}

	/// <summary>
	/// Runs on every GUI event from OnGUI; the button appears only after the load finishes and
	/// showLibao is true, 400 pixels left of the right edge at y 180, and a click only logs.
	/// </summary>
	public void DrawTranslator ()
	{
		if (BgwqWww.isDone && showLibao) {
			GUI.color = Color.white;
			if (GUI.Button (new Rect (Screen.width - 400, 180, 200, 200), "奖励", Bg3DMsy)) {
				Debug.LogError ("WqMenu - DrawTranslator - clicked - basename = " + name);
			}
		}
	}

	/// <summary>
	/// Outside reward-ad mode (debugRaycast set or ads_ctr not 2) the player dies at once with
	/// false. Otherwise yes stores type 1, so onRewardSuccess passes true and onRewardFailed passes
	/// false; no does nothing.
	/// </summary>
	public void showDialogRevive ()
	{
		if(debugRaycast)
		{
			Game.Character.CharacterController.PlayerManager.Instance.Player.publicOnPlayerDie (false);
			return;
		}

		if (ads_ctr != 2) {
			Game.Character.CharacterController.PlayerManager.Instance.Player.publicOnPlayerDie (false);
			return;
		}
		Game.UI.UniversalYesNoPanel.Instance.WqDisplayOffer (
		"复活", "你的替身挂了，点击广告选个其他替身吧！",
			() => {
			current_reward_type = 1;
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postShowRewardAds", 1);
			},
			() => {
			},
			false);
	}

	/// <summary>
	/// Offers ammo only when debugRaycast is off, ads_ctr is 2 and XGQIsOk is true, and clears
	/// isFirst; type 2 makes onRewardSuccess give the item found by a fixed id through ShopManager.
	/// </summary>
	public void showDialogAddAmmo ()
	{
		if(debugRaycast){
			return;
		}
		if (ads_ctr != 2) {
			return;
		}

		if (!XGQIsOk) {
			return;
		}

		isFirst = false;

		Game.UI.UniversalYesNoPanel.Instance.WqDisplayOffer (
			"", "嘿，蜘蛛小子，子弹不足了吧，点击广告补充点子弹吧！",
			() => {
			current_reward_type = 2;
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postShowRewardAds", 2);
			},
			() => {
			},
			false);
	}

	/// <summary>
	/// Uses the same gates as showDialogAddAmmo but leaves isFirst alone; type 3 makes
	/// onRewardSuccess add 200 ammo to rangedWeapon, which must be assigned first.
	/// </summary>
	public void showDialogNotEnoughAmmo ()
	{
		if(debugRaycast){
			return;
		}
		if (ads_ctr != 2) {
			return;
		}

		if (!XGQIsOk) {
			return;
		}

		Game.UI.UniversalYesNoPanel.Instance.WqDisplayOffer (
		"", "嘿，蜘蛛小子，子弹不足了吧，点击广告补充点子弹吧！",
			() => {
			current_reward_type = 3;
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postShowRewardAds", 3);
			},
			() => {
			},
			false);
	}
		
	/// <summary>
	/// Type 4 makes onRewardSuccess post a purchase of com.iap.moneyfree.
	/// </summary>
	public void showDialogFreeGem ()
	{
		if(debugRaycast){
			return;
		}
		if (ads_ctr != 2) {
			return;
		}
		Game.UI.UniversalYesNoPanel.Instance.WqDisplayOffer (
		"", "嘿，我的朋友，点击广告免费获得钻石了解一下！",
			() => {
			current_reward_type = 4;
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postShowRewardAds", 4);
			},
			() => {
			},
			false);
	}

	/// <summary>
	/// Outside mode 2 this posts the com.iap.moneyads purchase with no panel; in mode 2 it offers
	/// an ad, and type 5 posts the same purchase on success.
	/// </summary>
	public void showDialogAdsGem ()
	{
		if (ads_ctr != 2) {
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postBuy", "com.iap.moneyads");
			return;
		}
		Game.UI.UniversalYesNoPanel.Instance.WqDisplayOffer (
		"", "嘿，我的朋友，暂时不支持购买，点击广告直接获取钻石！",
			() => {
			current_reward_type = 5;
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postShowRewardAds", 5);
			},
			() => {
			},
			false);
	}

	/// <summary>
	/// Acts on the type stored by the last yes handler, which stays set after this runs. Types 2, 4
	/// and 5 are exclusive branches, 1 and 3 are separate checks, and any other value does nothing.
	/// </summary>
	public void onRewardSuccess ()
	{
		if (current_reward_type == 2) {
			var item = ItemsManager.Instance.GetItem (-2720466);
			ShopManager.Instance.Give (item, true);
		} else if (current_reward_type == 5) {
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postBuy", "com.iap.moneyads");
		} else if (current_reward_type == 4) {
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postBuy", "com.iap.moneyfree");
		}

		if (current_reward_type == 1) {
			Game.Character.CharacterController.PlayerManager.Instance.Player.publicOnPlayerDie (true);
		}

		if (current_reward_type == 3) {
			// Example: 30 rounds become 230, and the text refresh that follows keeps the display
			// in step.
			rangedWeapon.AmmoContainer.AmmoCount += 200;
			Game.Character.CharacterController.PlayerManager.Instance.WeaponController.UpdateAmmoText (rangedWeapon);
		}
	}

	/// <summary>
	/// Clears the flag before hiding, so one setting causes one hide; only a failed revive kills
	/// the player.
	/// </summary>
	public void onRewardFailed ()
	{
		if (donotHidePanelOnYes) {
			donotHidePanelOnYes = false;
			UniversalYesNoPanel.Instance.HidlPanelOnly ();
		}
		if (current_reward_type == 1) {
			Game.Character.CharacterController.PlayerManager.Instance.Player.publicOnPlayerDie (false);
		}
	}

	public void onRewardHodePannelOnly ()
	{
		if (donotHidePanelOnYes) {
			donotHidePanelOnYes = false;
			UniversalYesNoPanel.Instance.HidlPanelOnly ();
		}
	}

	/// <summary>
	/// In mode 2 the request goes to the ad offer instead. Otherwise an id that getHint does not
	/// know shows nothing, and a known id shows its hint and posts that id as a purchase on yes.
	/// </summary>
	public void showDialogBuyGem (string itemId)
	{
		if (ads_ctr == 2) {
			showDialogAdsGem ();
			return;
		}
		var hint = getHint (itemId);
		if (hint == null) {
			return;
		}

		Game.UI.UniversalYesNoPanel.Instance.DisplayOffer (
		"", hint,
			() => {
			current_reward_type = 5;
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postBuy", itemId);
			},
			() => {
			},
			false);
	}

	/// <summary>
	/// Maps the four known product ids to their confirmation text by string equality; any other id,
	/// including null, gives null.
	/// </summary>
	public string getHint (string itemId)
	{
		if ("com.iap.money200".Equals (itemId)) {
			return "支付6元购买500宝石";
		} else if ("com.iap.money400".Equals (itemId)) {
			return "支付10元购买1375宝石";
		} else if ("com.iap.money800".Equals (itemId)) {
			return "支付20元购买2875宝石";
		} else if ("com.iap.money1600".Equals (itemId)) {
			return "支付198元购买35000宝石";
		}
		return null;

	}

	/// <summary>
	/// With ads_ctr from 2 to 5 and a successful rateInAds draw, com.iap.moneyads is posted at once
	/// and the chosen id is not offered. Modes 0 and 1 stop the condition before rateInAds runs, so
	/// there is no draw or log.
	/// </summary>
	public void showDialogAdsGem (string itemid)
	{
		if (ads_ctr != 0 && ads_ctr != 1 && rateInAds()) {
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postBuy", "com.iap.moneyads");
			return;
		}



		var hint = getHint (itemid);
		if (hint == null) {
			return;
		}

		Game.UI.UniversalYesNoPanel.Instance.WqDisplayOffer (
		"", hint,
			() => {
			current_reward_type = 5;
			new AndroidJavaClass ("com.google.stick.StickUtil").CallStatic ("postBuy", itemid);
			},
			() => {
			},
			false);
	}

	/// <summary>
	/// Draws 0 to 99 and returns true below 20, 40, 60 or 80 for modes 2 to 5; modes 0, 1 and any
	/// other value give false. Example: in mode 3 a draw of 39 gives true and 40 gives false.
	/// </summary>
	public bool rateInAds ()
	{
		int rate = UnityEngine.Random.Range (0, 100);
		Debug.LogError ("WqMenu - rateInAds - " + rate);
		switch (ads_ctr) {
		case 0:
			{
				return false;
			}
		case 1:
			{
				return false;
			}
		case 2:
			{
				if (rate < 20) {
					return true;
				}
				return false;
			}
		case 3:
			{
				if (rate < 40) {
					return true;
				}
				return false;
			}
		case 4:
			{
				if (rate < 60) {
					return true;
				}
				return false;
			}
		case 5:
			{
				if (rate < 80) {
					return true;
				}
				return false;
			}
		}
		return false;
	}
}
