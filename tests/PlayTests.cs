// Coins, items, enemies and the characters' effects, from the example's scene through GameMain; items and enemies placed at the player.
using System.Collections.Generic;
using System.Linq;
using PelbeLor.Library;
using UnityEngine;
using Xunit;

public class PlayTests {
	/// <summary>
	/// Starts from the given prefs, drags to begin the round and runs frames until START!, so each
	/// test that uses it begins with pipes falling and the player alive.
	/// </summary>
	static Play InRound(Dictionary<string, object> prefs = null) {
		var play = Play.Start(prefs);
		play.StartRound();
		play.WaitStart();
		return play;
	}

	[Fact]
	public void ACoinAddsItsValueTimesTheRateWithANoticeSoundAndAPassingEffect() {
		// With 10 stored coins, a rare coin raises the count to 15 and the notice reads +5. After
		// 1.3 seconds, both the DestroyCoin effect and the notice are gone.
		var play = InRound(Play.Coins(10));
		play.PlaceAtPlayer("COIN_RARE(Clone)");
		Assert.Equal("15", play.Coins());
		Assert.Equal("+5", play.Text("Center/UINotice/LbGetCoin"));
		Assert.Equal("Coin", GameObject.Find("EffectSoundBox").GetComponent<AudioSource>().clip.name);
		Assert.Equal(1, play.CountActive("DestroyCoin(Clone)"));
		play.Host.Wait(1.3f);
		Assert.Equal(0, play.Named("DestroyCoin(Clone)").Count());
		Assert.False(play.Shown("Center/UINotice/LbGetCoin"));
	}

	[Fact]
	public void PowerGrowsThePlayerAndTurnsPipesDogsAndMopsIntoCoins() {
		var play = InRound();
		play.PlaceAtPlayer("ITEM_POWER(Clone)");
		// Half a second after the power item, the player is scaled above 0.5 and the item's
		// countdown reads 2.5.
		play.Host.Wait(0.5f);
		Assert.True(play.Player.transform.localScale.x > 0.5f);
		Assert.StartsWith("2.5", play.Text("Center/UINotice/LbNoticeStartItem"));
		// While powered, a pipe on the player is switched off instead of killing it, and the coins
		// go from 0 to 3. A dog then adds 200, making 203.
		var pipe = play.PlaceAtPlayer("Pipe2(Clone)");
		Assert.False(pipe.activeSelf);
		Assert.False(play.Player.IsDead());
		Assert.Equal("3", play.Coins());
		play.PlaceAtPlayer("Dog(Clone)");
		Assert.Equal("203", play.Coins());
		Assert.Equal("+200", play.Text("Center/UINotice/LbGetDogMop"));
		// Three seconds later, the scale is back to the default width factor of 2.8125 / 8.4,
		// about 0.335, and the countdown is hidden.
		play.Host.Wait(3f);
		Assert.Equal((2.8125f / 8.4f), play.Player.transform.localScale.x, 2);
		Assert.False(play.Shown("Center/UINotice/LbNoticeStartItem"));
	}

	[Fact]
	public void AShieldTakesHitsLevelByLevelThenTheNextHitKills() {
		var play = InRound();
		// Each shield item raises the level shown by the player's first child sprite: one item
		// gives Shield0, two give Shield1.
		play.PlaceAtPlayer("ITEM_SHIELD(Clone)");
		Assert.Equal("Shield0", play.Player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		play.PlaceAtPlayer("ITEM_SHIELD(Clone)");
		Assert.Equal("Shield1", play.Player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		// A hit removes one level and leaves a DestroyShield effect. The hit on Shield0 removes
		// the child altogether without killing, and only the following hit kills.
		var pipe = play.PlaceAtPlayer("Pipe2(Clone)");
		Assert.False(pipe.activeSelf);
		Assert.Equal("Shield0", play.Player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(1, play.CountActive("DestroyShield(Clone)"));
		play.PlaceAtPlayer("Pipe3(Clone)");
		Assert.Equal(0, play.Player.transform.childCount);
		Assert.False(play.Player.IsDead());
		play.PlaceAtPlayer("Pipe2(Clone)");
		Assert.True(play.Player.IsDead());
	}

	[Fact]
	public void FourShieldLevelsAtMostAndAFifthGivesTenCoinsTimesTheRate() {
		var play = InRound();
		// Four direct shield calls reach the top level, Shield3, without paying coins.
		for (int i = 0; i < 4; i++) GameManager.Instance.GetShield();
		Assert.Equal("Shield3", play.Player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("0", play.Coins());
		// With the rate set to 2, a fifth shield gives 10 × 2 = 20 coins and adds no second shield
		// child.
		GameManager.Instance.SetGetCoinRateIncrease(2);
		play.PlaceAtPlayer("ITEM_SHIELD(Clone)");
		Assert.Equal("20", play.Coins());
		Assert.Equal(1, play.Player.transform.childCount);
	}

	[Fact]
	public void SlowMakesPipesFallSlowerWhileItsTimerRuns() {
		var play = InRound();
		// Measures one frame of an active pipe's fall before and after the slow item. The slowed
		// step must be under a third of the normal one, and the timer starts at 3 seconds.
		var pipe = play.Named("Pipe0(Clone)").First(o => o.activeSelf).transform;
		float y = pipe.position.y;
		play.Host.Frames(1);
		float normal = y - pipe.position.y;
		play.PlaceAtPlayer("ITEM_SLOW(Clone)");
		Assert.Equal(3f, GameManager.Instance.GetSlowTime(), 1);
		y = pipe.position.y;
		play.Host.Frames(1);
		Assert.True(y - pipe.position.y < normal / 3);
		// One frame after pickup, the countdown already shows 2.9.
		Assert.StartsWith("2.9", play.Text("Center/UINotice/LbNoticeStartItem"));
	}

	[Fact]
	public void EnemyToCoinTurnsEveryFallingPipeIntoACoin() {
		var play = InRound();
		// The round starts with two active Pipe0 pipes, and after the item exactly two COIN_
		// objects are active in their place.
		var pipes = play.Named("Pipe0(Clone)").Where(o => o.activeSelf).Select(o => o.transform.position).ToList();
		Assert.Equal(2, pipes.Count);
		play.PlaceAtPlayer("ITEM_CHANGE_TO_COIN(Clone)");
		Assert.Equal(0, play.CountActive("Pipe0(Clone)"));
		var coins = Engine.AllObjects().Where(o => o.activeInHierarchy && o.name.StartsWith("COIN_")).ToList();
		Assert.Equal(2, coins.Count);
	}

	[Fact]
	public void StayingOnOneSideBringsAWarningThenADogFromTheLeftOrAMopFromTheRight() {
		var play = InRound();
		for (int i = 0; i < 5; i++) play.PlaceAtPlayer("ITEM_POWER(Clone)");
		Assert.True(play.Player.transform.position.x > 0);
		// The drag in StartRound leaves the player right of centre. After five seconds on that
		// side, a right warning and a mop appear, and 2.6 seconds later the mop is past x = 2.
		play.Host.Wait(5f);
		Assert.Equal(1, play.CountActive("WarningRight(Clone)"));
		Assert.Equal(1, play.CountActive("Mop(Clone)"));
		play.Host.Wait(2.6f);
		Assert.True(play.Named("Mop(Clone)").First().transform.position.x > 2f);
		// Dragging to 20 px moves the player to the left side, which brings a left warning and a
		// dog instead, with the dog sound, and the dog passes x = -2.
		play.Host.Drag(700, 128, 20, 128);
		play.Host.Wait(5f);
		Assert.Equal(1, play.CountActive("WarningLeft(Clone)"));
		Assert.Equal(1, play.CountActive("Dog(Clone)"));
		play.Host.Wait(2.6f);
		Assert.Equal("Dog", GameObject.Find("EnemyEffectSoundBox").GetComponent<AudioSource>().clip.name);
		Assert.True(play.Named("Dog(Clone)").First().transform.position.x < -2f);
	}

	[Fact]
	public void ADogTouchingTheUnpoweredPlayerKills() {
		var play = InRound();
		play.PlaceAtPlayer("Dog(Clone)");
		Assert.True(play.Player.IsDead());
	}

	[Fact]
	public void NearTheBestItsNoticeShowsAndTheBackgroundFlashesPastItNewRecordShowsThenHides() {
		// With a stored best of 1 second, three power items, each taking one frame, keep the
		// player alive. The best notice reads BEST 1.000s.
		var play = InRound(new Dictionary<string, object> { { "bestScoreKey", 1f } });
		for (int i = 0; i < 3; i++) play.PlaceAtPlayer("ITEM_POWER(Clone)");
		Assert.Equal("BEST 1.000s", play.Text("Center/UINotice/LbNoticeBest"));
		var colors = new HashSet<float>();
		// Over 30 frames, the left background's alpha takes exactly two values, so it alternates
		// while the best is near.
		for (int i = 0; i < 30; i++) { play.Host.Frames(1); colors.Add(GameObject.Find("BackgroundLeft").GetComponent<SpriteRenderer>().color.a); }
		Assert.Equal(2, colors.Count);
		// Once the score passes 1 second, the new-record notice replaces the best notice and hides
		// again within 2 seconds.
		play.Host.Wait(0.6f);
		Assert.True(play.Shown("Center/UINotice/NoticeNewRecord"));
		Assert.False(play.Shown("Center/UINotice/LbNoticeBest"));
		play.Host.Wait(2f);
		Assert.False(play.Shown("Center/UINotice/NoticeNewRecord"));
	}

	static Play WithCharacter(int id) {
		// Each call runs Play.Start again, which unloads the scene and clears prefs, so the five
		// characters below are checked in separate fresh rounds.
		return InRound(new Dictionary<string, object> { { "playerIdKey", id }, { "buyPooIdKey", "012345" } });
	}

	[Fact]
	public void CharactersStartWithTheirEffects() {
		var play = WithCharacter(1);
		Assert.Equal("Shield0", play.Player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		play = WithCharacter(2);
		Assert.Equal("Shield1", play.Player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		// Character 3 turns a normal coin into 2 coins from 0, and character 4 starts at 0.8 of
		// the default scale.
		play = WithCharacter(3);
		play.PlaceAtPlayer("COIN_NORMAL(Clone)");
		Assert.Equal("2", play.Coins());
		play = WithCharacter(4);
		Assert.Equal((2.8125f / 8.4f) * 0.8f, play.Player.transform.localScale.x, 2);
		play = WithCharacter(5);
		Assert.Equal("Shield2", play.Player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		// For character 5, the power countdown still reads 5.9 two frames after pickup, compared
		// with 2.5 after half a second for the default character.
		play.PlaceAtPlayer("ITEM_POWER(Clone)");
		play.Host.Frames(1);
		Assert.StartsWith("5.9", play.Text("Center/UINotice/LbNoticeStartItem"));
	}

	/// <summary>
	/// A pool entry whose isReusable result the test sets directly through free.
	/// </summary>
	class Pooled : IObjectPool {
		public bool free;
		public int initialized;
		public bool isReusable() { return free; }
	}

	[Fact]
	public void AnObjectPoolReusesAFreeObjectAndGrowsWhenNoneIsFree() {
		var made = new List<Pooled>();
		// The constructor fills the pool with two objects from the factory. Freeing entry 1 makes
		// PopObject return it and run the init callback once, which sets free back to false. With
		// nothing free, the next PopObject makes a third object and grows the list to 3.
		var pool = new ObjectPool<Pooled>(2, () => { var p = new Pooled(); made.Add(p); return p; }, p => { p.initialized++; p.free = false; });
		Assert.Equal(2, made.Count);
		pool.m_objectPoolList[1].free = true;
		Assert.Same(made[1], pool.PopObject());
		Assert.Equal(1, made[1].initialized);
		var third = pool.PopObject();
		Assert.Equal(3, made.Count);
		Assert.Same(made[2], third);
		Assert.Equal(3, pool.m_objectPoolList.Count);
	}
}
