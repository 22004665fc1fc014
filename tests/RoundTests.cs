// The round from the example's scene through GameMain: start, steering, death and result, pause.
using System.Collections.Generic;
using PelbeLor;
using UnityEngine;
using Xunit;

public class RoundTests {
	[Fact]
	public void TheStartShowsTheStoredCoinsBestAndCharacter() {
		// Player id 2 shows the Poo2 sprite, and the stored best of 12.5 is printed with three
		// decimals and an s, as 12.500s.
		var play = Play.Start(new Dictionary<string, object> { { "coinKey", 120 }, { "bestScoreKey", 12.5f }, { "playerIdKey", 2 }, { "buyPooIdKey", "012000" } });
		Assert.Equal("120", play.Coins());
		Assert.Equal("12.500s", play.Text("TopRight/UIBest/LbBest"));
		Assert.Equal("Poo2", play.SpriteOf("Center/UITitle/Poo"));
		Assert.True(play.Shown("Center/UIMenu") && play.Shown("Center/UIItem"));
		Assert.False(play.Shown("Top/UIScore"));
		// Play.Start defaults to Unity Ads on, and with that the game service is connected and
		// banner 1 is on screen at the title.
		Assert.True(UM_GameServiceManager.instance.IsConnected);
		Assert.True(UM_AdManager.instance.GetBanner(1).IsOnScreen);
	}

	[Fact]
	public void ADragOnTheBarStartsARoundAndTheScoreCountsSeconds() {
		var play = Play.Start();
		play.StartRound();
		Assert.True(play.Shown("Top/UIScore") && play.Shown("TopRight/UIPause"));
		Assert.False(play.Shown("Center/UITitle"));
		Assert.Equal("READY!", play.Text("Center/UINotice/LbNoticeStartItem"));
		play.WaitStart();
		Assert.Equal("START!", play.Text("Center/UINotice/LbNoticeStartItem"));
		// After START!, two Pipe0 pipes are active. One second later, the score is within 0.05 of
		// 1 and its label uses the same F3 format.
		Assert.Equal(2, play.CountActive("Pipe0(Clone)"));
		play.Host.Wait(1);
		Assert.InRange(GameManager.Instance.GetCurrentScore(), 0.95f, 1.05f);
		Assert.Equal(GameManager.Instance.GetCurrentScore().ToString("F3") + "s", play.Text("Top/UIScore/LbScore"));
	}

	[Fact]
	public void ADragSteersByTheSensitivityAndIsHeldInsideTheScreen() {
		var play = Play.Start();
		play.StartRound();
		float x = play.Player.transform.position.x;
		// A 72 px drag moves the player by 72 / 720 × 5.625 = 0.5625 units. The finger print sits
		// at (432 / 720 × 2 − 1) × 2.8125 = 0.5625.
		play.Host.Drag(360, 128, 432, 128);
		Assert.Equal(x + 72f / 720f * 5.625f, play.Player.transform.position.x, 3);
		Assert.Equal((432f / 720f * 2 - 1) * 2.8125f, GameObject.Find("FingerPrint").transform.position.x, 3);
		// A 600 px drag would carry the player past the edge. Instead, the position is held at
		// PlayerDestroyPosition, which is inside 2.8125.
		play.Host.Drag(100, 128, 700, 128);
		float edge = play.Player.PlayerDestroyPosition();
		Assert.Equal(edge, play.Player.transform.position.x, 3);
		Assert.True(edge < 2.8125f);
	}

	[Fact]
	public void APipeOnThePlayerLeadsToTheResultWithTheBestSaved() {
		var play = Play.Start(new Dictionary<string, object> { { "bestScoreKey", 0.5f } });
		play.StartRound();
		play.WaitStart();
		// Waiting one second lets the score pass the stored best of 0.5 before the pipe kills the
		// player.
		play.Host.Wait(1);
		play.PlaceAtPlayer("Pipe2(Clone)");
		Assert.Equal("DeadPoo", play.Player.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("GameOver", SoundManager.Instance.IsPlayingBGMName());
		play.WaitResult();
		float score = GameManager.Instance.GetCurrentScore();
		Assert.Equal(score.ToString("F3") + "s", play.Text("Center/UIResult/LbScore"));
		Assert.Equal("0", play.Text("Center/UIResult/LbGetCoins"));
		// Because the best was beaten, the result hides its best label and shows the new-record
		// notice. The leaderboard gets the score in milliseconds as an int, so 1.234 s is stored
		// as 1234.
		Assert.False(play.Shown("Center/UIResult/LbBest"));
		Assert.True(play.Shown("Center/UINotice/NoticeNewRecord"));
		Assert.Equal((int)(score * 1000), UM_GameServiceManager.instance.Scores["bestRecord"]);
		// Restart reloads the prefs written during the round, so the title's best label now shows
		// the saved score.
		play.Restart();
		Assert.Equal(score.ToString("F3") + "s", play.Text("TopRight/UIBest/LbBest"));
	}

	[Fact]
	public void TheFirstBestShowsTheBestNotNewRecord() {
		var play = Play.Start();
		play.StartRound();
		// Without any input, the round ends within WaitResult's 30 seconds. With no stored best,
		// the score becomes the first best, shown in the result's best label rather than as a new
		// record.
		play.WaitResult();
		Assert.True(play.Shown("Center/UIResult/LbBest"));
		Assert.Equal(play.Text("Center/UIResult/LbScore"), play.Text("Center/UIResult/LbBest"));
		Assert.False(play.Shown("Center/UINotice/NoticeNewRecord"));
	}

	[Fact]
	public void PauseStopsTimeResumeGoesOnStopReturnsToTheTitle() {
		var play = Play.Start();
		play.StartRound();
		play.WaitStart();
		play.Host.Tap("UIBtPause.OnClickPause");
		Assert.True(play.Shown("Center/UIPause"));
		// Pausing sets the time scale to 0, so a one-second wait leaves the score unchanged.
		Assert.Equal(0f, Time.timeScale);
		float score = GameManager.Instance.GetCurrentScore();
		play.Host.Wait(1);
		Assert.Equal(score, GameManager.Instance.GetCurrentScore());
		play.Host.Tap("UIPause.OnClickResume");
		Assert.False(play.Shown("Center/UIPause"));
		play.Host.Wait(0.5f);
		Assert.True(GameManager.Instance.GetCurrentScore() > score);
		play.Host.Tap("UIBtPause.OnClickPause");
		// Stopping from the pause panel returns to the title, restores the time scale to 1 and
		// leaves no live player.
		play.Host.Tap("UIPause.OnClickBtStop");
		Assert.True(play.Shown("Center/UITitle") && play.Shown("Center/UIMenu"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(play.Player);
	}

	[Fact]
	public void ATapOnAHiddenOrUnknownHandlerChangesNothing() {
		var play = Play.Start();
		// Tap returns false for a hidden panel, an unknown handler and an unknown panel. The
		// hidden case is reported in the play's output.
		Assert.False(play.Host.Tap("UIPause.OnClickResume"));
		Assert.False(play.Host.Tap("UIMenu.NoSuchHandler"));
		Assert.False(play.Host.Tap("NoSuchPanel.OnClick"));
		Assert.Contains("hidden", play.Output.ToString());
		Assert.True(play.Shown("Center/UITitle"));
	}
}
