// Around the round, from the example's scene through GameMain and the managers: exit, pause, store, purchases, video, items, options, game services, ads, saving, sharing.
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeLor;
using PelbeLor.Library;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Builds the prefs dictionary for Play.Start from alternating key and value arguments. For
	/// example, Prefs("a", 1, "b", 2) gives a→1 and b→2. An odd count throws on the missing last
	/// value, and a non-string key throws an InvalidCastException.
	/// </summary>
	static Dictionary<string, object> Prefs(params object[] pairs) {
		var prefs = new Dictionary<string, object>();
		for (int i = 0; i < pairs.Length; i += 2) prefs[(string)pairs[i]] = pairs[i + 1];
		return prefs;
	}

	/// <summary>
	/// UM_AdManager numbers banners from 1 in creation order, so id 2 is the second banner created.
	/// These tests expect it on screen while the exit or pause panel is open. GetBanner gives null
	/// if fewer than two banners exist.
	/// </summary>
	static GoogleMobileAdBanner MiddleBanner { get { return UM_AdManager.instance.GetBanner(2); } }

	[Fact]
	public void BackOnTheTitleOpensExitNoClosesItYesSavesAndQuits() {
		var play = Play.Start(Play.Coins(42));
		play.Host.Back();
		Assert.True(play.Shown("Center/UIExit"));
		Assert.True(MiddleBanner.IsOnScreen);
		play.Host.Tap("UIExit.OnClickBtNo");
		Assert.False(play.Shown("Center/UIExit"));
		Assert.False(MiddleBanner.IsOnScreen);
		play.Host.Back();
		// Prefs are wiped just before Yes, so the 42 read after Reload can only come from the save
		// that quitting performs.
		PlayerPrefs.DeleteAll();
		play.Host.Tap("UIExit.OnClickBtYes");
		Assert.True(play.Host.Quit);
		PlayerPrefs.Reload();
		Assert.Equal(42, PlayerPrefs.GetInt("coinKey"));
	}

	[Fact]
	public void BackClosesTheOpenPanel() {
		var play = Play.Start();
		// Each menu panel must close on a single Back, and that Back must not open the exit panel
		// in its place; all four stay hidden after each round.
		foreach (var open in new[] { "UIMenu.OnClickStore", "UIMenu.OnClickSetting", "UIMenu.OnClickRanking" }) {
			play.Host.Tap(open);
			play.Host.Back();
			Assert.Equal(new[] { false, false, false, false }, new[] { "UIStore", "UIOption", "UIGameCenter", "UIExit" }.Select(p => play.Shown("Center/" + p)));
		}
		// Credit opens over Option, and Back closes only the top panel, leaving Option shown.
		play.Host.Tap("UIMenu.OnClickSetting");
		play.Host.Tap("UIOption.OnClickCredit");
		play.Host.Back();
		Assert.False(play.Shown("Center/UICredit"));
		Assert.True(play.Shown("Center/UIOption"));
	}

	[Fact]
	public void BackInARoundOpensPauseThenResumesAndIsIgnoredWhileDying() {
		var play = Play.Start();
		play.StartRound();
		play.WaitStart();
		play.Host.Back();
		Assert.True(play.Shown("Center/UIPause"));
		Assert.True(MiddleBanner.IsOnScreen);
		play.Host.Back();
		Assert.False(play.Shown("Center/UIPause"));
		Assert.Equal(1f, Time.timeScale);
		// A pipe placed on the player starts the death; from then on Back opens neither pause nor
		// exit.
		play.PlaceAtPlayer("Pipe2(Clone)");
		play.Host.Back();
		Assert.False(play.Shown("Center/UIPause") || play.Shown("Center/UIExit"));
	}

	[Fact]
	public void ThePhonePausingTheAppOpensPauseAndResumingForcesAnInterstitial() {
		var play = Play.Start();
		play.StartRound();
		play.WaitStart();
		play.Host.Pause(true);
		Assert.True(play.Shown("Center/UIPause"));
		Assert.Equal(0f, Time.timeScale);
		// Printed captures what the action writes to the console. Resuming the app must print the
		// AdMob show call.
		Assert.Contains("ShowInterstiticalAd", Play.Printed(() => play.Host.Pause(false)));
	}

	[Fact]
	public void OfflineTheMiddleBannerIsAskedForOnceEachTimeThePauseOpens() {
		// Offline is static, so it is reset in finally; otherwise every later banner load in the
		// run would fail.
		UM_AdManager.Offline = true;
		try {
			var play = Play.Start();
			play.StartRound();
			play.WaitStart();
			foreach (var time in new[] { 1, 2 }) {
				// Each open, wait, close cycle must print exactly one MEDIUM_RECTANGLE request.
				// The failed load, delivered during the one-second wait, must not trigger a second
				// request, and the next opening must ask again.
				var printed = Play.Printed(() => { play.Host.Back(); play.Host.Wait(1f); play.Host.Back(); });
				Assert.Equal(1, printed.Split('\n').Count(l => l.Contains("MEDIUM_RECTANGLE")));
			}
		} finally { UM_AdManager.Offline = false; }
	}

	[Fact]
	public void ThePooTabBuysAndSelectsACharacterOrOpensTheCoinTab() {
		// Poo1 costs 200: 300 → 100. Tapping owned Poo0 or Poo1 again only selects it and spends
		// nothing. Poo2 with 100 coins opens the coin tab instead of buying.
		var play = Play.Start(Play.Coins(300));
		play.Host.Tap("UIMenu.OnClickStore");
		play.Host.Tap("UIStore.OnClickItemPoo1");
		Assert.Equal("100", play.Coins());
		Assert.Equal("SELECTED", play.Text("Center/UIStore/Tab/TabPoo/Scroll View/Grid/1/LbSelect"));
		Assert.Equal("SELECT", play.Text("Center/UIStore/Tab/TabPoo/Scroll View/Grid/0/LbSelect"));
		Assert.Equal("Poo1", play.SpriteOf("Center/UITitle/Poo"));
		play.Host.Tap("UIStore.OnClickItemPoo0");
		play.Host.Tap("UIStore.OnClickItemPoo1");
		Assert.Equal("100", play.Coins());
		play.Host.Tap("UIStore.OnClickItemPoo2");
		Assert.True(play.Shown("Center/UIStore/Tab/TabCoin"));
		Assert.False(play.Shown("Center/UIStore/Tab/TabPoo"));
		play.Host.Back();
		play.StartRound();
		Assert.Equal("Poo1", play.Player.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void OwningAllSixCharactersReportsTheCollector() {
		// Each position of buyPooIdKey holds its own index when that character is owned and 0
		// otherwise, as HavePoo's 002000 shows later. 012345 owns all six, but 012340 leaves slot
		// 5 unowned, so collecter is not reported.
		Play.Start(Prefs("buyPooIdKey", "012345"));
		Assert.True(UM_GameServiceManager.instance.Achievements.ContainsKey("collecter"));
		Play.Start(Prefs("buyPooIdKey", "012340"));
		Assert.False(UM_GameServiceManager.instance.Achievements.ContainsKey("collecter"));
	}

	[Fact]
	public void UnpaidPurchasesUnlockNothingAndRestoreFindsNothing() {
		var play = Play.Start(Play.Coins(50));
		play.Host.Tap("UIMenu.OnClickStore");
		play.Host.Tap("UIStore.OnClickCoin");
		// The three coin packs each go to unpaid billing, which prints "not paid" once per
		// purchase. The coins stay 50, AdMob stays on and the price labels stay shown.
		var printed = Play.Printed(() => {
			play.Host.Tap("UIStore.OnClickItemCoin0");
			play.Host.Tap("UIStore.OnClickItemCoin1");
			play.Host.Tap("UIStore.OnClickItemCoin2");
		});
		Assert.Equal(3, printed.Split('\n').Count(l => l.Contains("not paid")));
		Assert.Equal("50", play.Coins());
		Assert.True(DRABEROAdManager.Instance.IsUseAdMob);
		Assert.True(play.Shown("Center/UIStore/Tab/TabCoin/Scroll View/Grid/1/LbPrice"));
		// Restore is reached from the option panel, and the billing reports owning nothing.
		Assert.Contains("0 owned", Play.Printed(() => { play.Host.Back(); play.Host.Tap("UIMenu.OnClickSetting"); play.Host.Tap("UIOption.OnClickReStorePurchases"); }));
		Assert.Equal("50", play.Coins());
	}

	[Fact]
	public void CoinInfinityOwnedMakesCoinsInfinityAndItemsAndCharactersFree() {
		// coininfinity shows coins as Infinity and makes the shield and Poo5 free, while the
		// stored count stays at 10. Adding no-ads to the owned ids turns AdMob off, so banner 1 is
		// never created.
		var play = Play.Start(Play.Coins(10), true, "coininfinity");
		Assert.Equal("Infinity", play.Coins());
		play.Host.Tap("UIItem.OnClickShield");
		Assert.Equal("ItemOn", play.SpriteOf("Center/UIItem/BtShield"));
		Assert.Equal(10, GameManager.Instance.GetAmountCoins());
		play.Host.Tap("UIMenu.OnClickStore");
		play.Host.Tap("UIStore.OnClickItemPoo5");
		Assert.Equal("Poo5", play.SpriteOf("Center/UITitle/Poo"));
		Assert.Equal(10, GameManager.Instance.GetAmountCoins());
		Assert.True(DRABEROAdManager.Instance.IsUseAdMob);

		Play.Start(null, true, "noadscoininfinity");
		Assert.False(DRABEROAdManager.Instance.IsUseAdMob);
		Assert.Null(UM_AdManager.instance.GetBanner(1));
	}

	[Fact]
	public void TheVideoGivesFiveHundredCoinsThenCountsDownTwoHours() {
		// The video reward adds 500: 5 → 505. The notice then counts down from two hours, so its
		// first reading starts 01:59:5.
		var play = Play.Start(Play.Coins(5));
		play.Host.Tap("UIMenu.OnClickStore");
		play.Host.Tap("UIStore.OnClickCoin");
		Assert.True(play.Shown("Center/UIStore/Tab/TabCoin/Scroll View/Grid/3/LbPrice"));
		play.Host.Tap("UIStore.OnClickItemCoin3");
		Assert.Equal("505", play.Coins());
		Assert.StartsWith("01:59:5", play.Text("Center/UIStore/Tab/TabCoin/Scroll View/Grid/3/LbNotice"));
		Assert.False(GameManager.Instance.IsVideoAdTimeReady());
	}

	[Fact]
	public void TheVideoTimeIsReadyOnceItsTimeHasCome() {
		// The time is stored as yyyy-MM-dd-HH-mm-ss. One second in the past is ready, and the
		// stored value then reads 1-1-1-1-1-1. One minute ahead is not ready.
		Play.Start(Prefs("isVideoAdKey", DateTime.Now.AddSeconds(-1).ToString("yyyy-MM-dd-HH-mm-ss")));
		Assert.True(GameManager.Instance.IsVideoAdTimeReady());
		Assert.Equal("1-1-1-1-1-1", GameManager.Instance.GetVideoAdTime());
		Play.Start(Prefs("isVideoAdKey", DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd-HH-mm-ss")));
		Assert.False(GameManager.Instance.IsVideoAdTimeReady());
	}

	[Fact]
	public void WithNoAdReadyTheVideoSaysSo() {
		// The false second argument starts with no video ad ready. The notice says so, and tapping
		// the video adds no coins.
		var play = Play.Start(null, false);
		play.Host.Tap("UIMenu.OnClickStore");
		play.Host.Tap("UIStore.OnClickCoin");
		Assert.Equal("VIDEO IS NOT READY", play.Text("Center/UIStore/Tab/TabCoin/Scroll View/Grid/3/LbNotice"));
		play.Host.Tap("UIStore.OnClickItemCoin3");
		Assert.Equal("0", play.Coins());
	}

	[Fact]
	public void PreGameItemsCostCoinsToggleOffWithARefundAndOpenTheCoinTabWhenShort() {
		// Prices follow from the sums. Shield plus chance: 1000 → 600. Turning chance off refunds
		// 300: 600 → 900. Coin double then costs 500: 900 → 400.
		var play = Play.Start(Play.Coins(1000));
		play.Host.Tap("UIItem.OnClickShield");
		play.Host.Tap("UIItem.OnClickItemChance");
		Assert.Equal("600", play.Coins());
		Assert.Equal("ItemOn", play.SpriteOf("Center/UIItem/BtItemChance"));
		play.Host.Tap("UIItem.OnClickItemChance");
		Assert.Equal("900", play.Coins());
		Assert.Equal("ItemChance", play.SpriteOf("Center/UIItem/BtItemChance"));
		play.Host.Tap("UIItem.OnClickCoinDouble");
		Assert.Equal("400", play.Coins());
		Assert.Equal(101, PlayerPrefs.GetInt("itemStateKey"));
		// With 250 coins, chance (300) cannot be bought, so nothing is spent and the coin tab
		// opens.
		play = Play.Start(Play.Coins(250));
		play.Host.Tap("UIItem.OnClickItemChance");
		Assert.Equal("250", play.Coins());
		Assert.Equal("ItemChance", play.SpriteOf("Center/UIItem/BtItemChance"));
		Assert.True(play.Shown("Center/UIStore/Tab/TabCoin"));
	}

	[Fact]
	public void BoughtItemsTakeEffectInTheNextRound() {
		// 900 coins buys all three items exactly (100 + 300 + 500). The shield shows as one child
		// of the player. With coin double on, one normal coin takes 0 to 10.
		var play = Play.Start(Play.Coins(900));
		play.Host.Tap("UIItem.OnClickShield");
		play.Host.Tap("UIItem.OnClickItemChance");
		play.Host.Tap("UIItem.OnClickCoinDouble");
		play.StartRound();
		play.WaitStart();
		Assert.Equal(1, play.Player.transform.childCount);
		play.PlaceAtPlayer("COIN_NORMAL(Clone)");
		Assert.Equal("10", play.Coins());
		play.Host.Wait(0.8f);
		Assert.True(Engine.AllObjects().Any(o => o.activeInHierarchy && o.name.StartsWith("COIN_") && o.transform.position.y > 2f));
	}

	[Fact]
	public void ItemsBoughtAndNotPlayedAreRefundedAtTheNextStart() {
		// Shield and coin double cost 600 and are refunded in full when the game restarts without
		// a round: 400 → 1000. The shield button is back to its off sprite.
		var play = Play.Start(Play.Coins(1000));
		play.Host.Tap("UIItem.OnClickShield");
		play.Host.Tap("UIItem.OnClickCoinDouble");
		Assert.Equal("400", play.Coins());
		play.Restart();
		Assert.Equal("1000", play.Coins());
		Assert.Equal("ItemShield", play.SpriteOf("Center/UIItem/BtShield"));
	}

	[Fact]
	public void OptionsSwitchSoundAndSensitivityWhichScalesSteeringAndBothSurviveARestart() {
		var play = Play.Start();
		play.Host.Tap("UIMenu.OnClickSetting");
		play.Host.Tap("UIOption.OnClickSound");
		Assert.Equal("SOUND OFF", play.Text("Center/UIOption/LbSound"));
		Assert.Equal(0f, AudioListener.volume);
		var labels = new List<string>();
		// Sensitivity cycles x1, x2, x3, then back to x1, so four taps from x1 read x2, x3, x1,
		// x2.
		for (int i = 0; i < 4; i++) { play.Host.Tap("UIOption.OnClickSensitivity"); labels.Add(play.Text("Center/UIOption/LbSensitivity")); }
		Assert.Equal(new[] { "SENSITIVITY x2", "SENSITIVITY x3", "SENSITIVITY x1", "SENSITIVITY x2" }, labels);
		play.Host.Tap("UIOption.OnClickCredit");
		Assert.True(play.Shown("Center/UICredit") && play.Shown("TopRight/UIBack"));
		play.Host.Tap("UICredit.OnClickBack");
		Assert.False(play.Shown("Center/UICredit") || play.Shown("TopRight/UIBack"));
		play.Host.Tap("UIOption.OnClickBack");
		play.StartRound();
		float x = play.Player.transform.position.x;
		play.Host.Drag(360, 128, 396, 128);
		// The expected move for a 36-pixel drag at x2 is 2 × 36/720 × 5.625 = 0.5625 units,
		// checked to 3 decimal places.
		Assert.Equal(x + 2 * 36f / 720f * 5.625f, play.Player.transform.position.x, 3);
		play.Restart();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("SOUND OFF", play.Text("Center/UIOption/LbSound"));
		Assert.Equal("SENSITIVITY x2", play.Text("Center/UIOption/LbSensitivity"));
		play.Host.Tap("UIMenu.OnClickSetting");
		play.Host.Tap("UIOption.OnClickSound");
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void TheGameCenterShowsLeaderboardsAndAchievementsAndASignInSurvivesTheQuit() {
		var play = Play.Start(Prefs("GooglePlayTry", 1));
		play.Host.Tap("UIMenu.OnClickRanking");
		Assert.True(play.Shown("Center/UIGameCenter"));
		var printed = Play.Printed(() => { play.Host.Tap("UIGameCenter.OnClickLeaderboards"); play.Host.Tap("UIGameCenter.OnClickAchievements"); });
		Assert.Contains("ShowLeaderBoardsUI", printed);
		Assert.Contains("ShowAchievementsUI", printed);
		play.Host.Tap("UIGameCenter.OnClickBack");
		Assert.False(play.Shown("Center/UIGameCenter"));
		// The quit is sent by hand, because the restart that follows does not pass through the
		// exit panel. The sign-in must still lead to Connect after the restart.
		Engine.SendApplicationQuit();
		Assert.Contains("[UM_GameServiceManager] Connect", Play.Printed(play.Restart));
	}

	[Fact]
	public void AchievementsAreReportedAtTheirThresholds() {
		// At start, counts of 49 games, 499 coins and a best of 20 report 100coins, 10games,
		// score10 and score20. One round with one coin pushes both counts over their thresholds,
		// so 50games and 500coins are added. Ordinal order sorts digits before letters.
		var play = Play.Start(Prefs("GameCountKey", 49, "CoinCountKey", 499, "bestScoreKey", 20f));
		var reported = UM_GameServiceManager.instance.Achievements.Keys;
		Assert.Equal(new[] { "100coins", "10games", "score10", "score20" }, reported.OrderBy(k => k, StringComparer.Ordinal));
		play.StartRound();
		play.WaitStart();
		play.PlaceAtPlayer("COIN_NORMAL(Clone)");
		play.WaitResult();
		Assert.Equal(new[] { "100coins", "10games", "500coins", "50games", "score10", "score20" }, reported.OrderBy(k => k, StringComparer.Ordinal));
	}

	[Fact]
	public void InterstitialsFollowTheCountMinutesAndChanceRules() {
		var play = Play.Start();
		var ads = DRABEROAdManager.Instance;
		// The first call only loads. Three more show nothing, and twenty more show between one and
		// four times. With AdMobInterstiscialMinute set to 10, twenty calls show none.
		Assert.Contains("LoadInterstiticalAd", Play.Printed(() => ads.ShowAdMobInterstisial()));
		var shown = Play.Printed(() => { for (int i = 0; i < 3; i++) ads.ShowAdMobInterstisial(); });
		Assert.DoesNotContain("ShowInterstiticalAd", shown);
		shown = Play.Printed(() => { for (int i = 0; i < 20; i++) ads.ShowAdMobInterstisial(); });
		int count = shown.Split('\n').Count(l => l.Contains("ShowInterstiticalAd"));
		Assert.InRange(count, 1, 4);
		ads.AdMobInterstiscialMinute = 10;
		Assert.DoesNotContain("ShowInterstiticalAd", Play.Printed(() => { for (int i = 0; i < 20; i++) ads.ShowAdMobInterstisial(); }));
	}

	[Fact]
	public void ARoundOfThreeSecondsOrMoreAsksForAnInterstitialAndMoreAppsShowsChartboost() {
		var play = Play.Start();
		play.StartRound();
		play.WaitStart();
		for (int i = 0; i < 2; i++) play.PlaceAtPlayer("ITEM_POWER(Clone)");
		play.Host.Wait(3f);
		// Only a round lasting three seconds or more asks AdMob to load at its result. The More
		// button goes to Chartboost's showMoreApps.
		Assert.Contains("LoadInterstiticalAd", Play.Printed(() => { play.PlaceAtPlayer("ITEM_POWER(Clone)"); play.Host.Wait(3.5f); play.WaitResult(); }));
		Assert.Contains("showMoreApps", Play.Printed(() => play.Host.Tap("UIMenu.OnClickMore")));
	}

	[Fact]
	public void NoAdsOwnedHidesTheAdsAndItsButton() {
		// Owning the no-ads product turns off both ad services. It also stops banner 1 from being
		// made and hides the no-ads button.
		var play = Play.Start(null, true, Scene.NoAdsProductId);
		Assert.False(DRABEROAdManager.Instance.IsUseAdMob || DRABEROAdManager.Instance.IsUseChartBoost);
		Assert.Null(UM_AdManager.instance.GetBanner(1));
		Assert.False(play.Shown("Center/UIMenu/BtNoAds"));
	}

	[Fact]
	public void CoinsBestCharactersItemsVideoTimeAndCountsSurviveARestart() {
		var play = Play.Start(Play.Coins(1000));
		play.Host.Tap("UIMenu.OnClickStore");
		play.Host.Tap("UIStore.OnClickItemPoo2");
		play.Host.Tap("UIStore.OnClickCoin");
		play.Host.Tap("UIStore.OnClickItemCoin3");
		play.Host.Back();
		play.StartRound();
		play.WaitStart();
		play.PlaceAtPlayer("COIN_EXTREME(Clone)");
		play.WaitResult();
		string best = play.Text("Center/UIResult/LbBest");
		string video = GameManager.Instance.GetVideoAdTime();
		play.Restart();
		// The coins show a net gain of only 10, while CoinCountKey reaches 510, so spending does
		// not lower the count of coins earned. The best score, Poo2, the video time and the game
		// count survive the restart as well.
		Assert.Equal("1010", play.Coins());
		Assert.Equal(best, play.Text("TopRight/UIBest/LbBest"));
		Assert.Equal("Poo2", play.SpriteOf("Center/UITitle/Poo"));
		Assert.Equal("002000", GameManager.Instance.HavePoo());
		Assert.Equal(video, GameManager.Instance.GetVideoAdTime());
		Assert.Equal(1, PlayerPrefs.GetInt("GameCountKey"));
		Assert.Equal(510, PlayerPrefs.GetInt("CoinCountKey"));
	}

	[Fact]
	public void TheBonusShareWaitsThirtyMinutesAfterASharingOrACancel() {
		Play.Start();
		// A fresh start allows the bonus share. Sharing or cancelling blocks it, and a last share
		// 31 minutes ago allows it again.
		Assert.True(ShareManager.Instance.IsBonusShareEnable());
		Assert.Contains("TwitterShare hello", Play.Printed(() => ShareManager.Instance.BonusShare(ShareType.kTwitter, "hello", new Texture2D(1, 1))));
		Assert.False(ShareManager.Instance.IsBonusShareEnable());
		Play.Start(Prefs("LastBonusShareKey", Utility.ConvertToUnixTimestamp(DateTime.UtcNow.AddMinutes(-31))));
		Assert.True(ShareManager.Instance.IsBonusShareEnable());
		Assert.Contains("FacebookShare", Play.Printed(() => ShareManager.Instance.BonusShare(ShareType.kFacebook, "hi", null)));
		Play.Start(Prefs("LastBonusShareKey", Utility.ConvertToUnixTimestamp(DateTime.UtcNow.AddMinutes(-31))));
		ShareManager.Instance.CancelBonusShare();
		Assert.False(ShareManager.Instance.IsBonusShareEnable());
	}

	[Fact]
	public void GameServicesAdsAndSystemPublicCalls() {
		var play = Play.Start();
		var printed = Play.Printed(() => {
			GameServiceManager.Instance.SubmitScore("bestRecord", 1234);
			GameServiceManager.Instance.ShowLeaderBoardUI(new UM_Leaderboard("bestRecord"));
			DRABEROAdManager.Instance.ShowRateUsPopup();
			DRABEROAdManager.Instance.InitRateUs("market://details?id=poo");
			// The first ShowRateUsPopup comes before InitRateUs and prints nothing, so exactly one
			// rate-us line appears. Logout clears the Google account and disconnects.
			DRABEROAdManager.Instance.ShowRateUsPopup();
			DRABEROAdManager.Instance.ShowChartBoostVideo();
			GameServiceManager.Instance.Logout();
		});
		Assert.Equal(1234, UM_GameServiceManager.instance.Scores["bestRecord"]);
		Assert.Contains("ShowLeaderBoardUI bestRecord", printed);
		Assert.Equal(1, printed.Split('\n').Count(l => l.Contains("MobileNativeRateUs")));
		Assert.Contains("showRewardedVideo", printed);
		Assert.Contains("ClearDefaultAccount", printed);
		Assert.False(UM_GameServiceManager.instance.IsConnected);

		var calls = new List<string>();
		// The pause and resume callbacks run in call order. Quit through SystemManager sets the
		// host's Quit flag.
		SystemManager.Instance.SetOnUpdatePauseCallback(() => calls.Add("pause"));
		SystemManager.Instance.SetOnUpdateResumeCallback(() => calls.Add("resume"));
		SystemManager.Instance.Pause();
		Assert.True(SystemManager.Instance.IsPaused);
		SystemManager.Instance.Resume();
		Assert.Equal(new[] { "pause", "resume" }, calls);
		SystemManager.Instance.Quit();
		Assert.True(play.Host.Quit);
	}

	[Fact]
	public void TheAdTestSceneShowsTheZoneOfTheButtonReleasedOn() {
		// The scene is unloaded first so the ad test boots alone. Each drag is a touch released on
		// one of three buttons, which show their zones in order, while the release at x 500 shows
		// none.
		Engine.Unload();
		var host = new Host(System.IO.TextWriter.Null);
		var printed = Play.Printed(() => {
			host.BootAdTest();
			host.Drag(100, 1220, 110, 1220);
			host.Drag(100, 1020, 110, 1020);
			host.Drag(100, 820, 110, 820);
			host.Drag(500, 820, 510, 820);
		});
		var shows = printed.Split('\n').Where(l => l.Contains("Show ")).Select(l => l.Trim()).ToArray();
		Assert.Equal(new[] { "[UnityAds] Show defaultVideoAndPictureZone", "[UnityAds] Show pictureZone", "[UnityAds] Show rewardedVideoZone" }, shows);
	}
}
