// The scene that Unity would load: the objects and prefabs the scripts look up, with blank placeholder art.
using System.Collections.Generic;
using UnityEngine;
using PelbeLor;

/// <summary>
/// Builds in code the objects the game's scripts look up by name and tag; prefabs sit under one
/// inactive holder, so the frame loop, which steps only active objects, leaves them alone.
/// </summary>
public static class Scene {
	// Numbers the scene holds.
	public const float CameraSize = 5f;                                    // main camera: 10 units high, centered at 0
	/// <summary>
	/// With the camera's half height of 5, the bar spans y -5 to -1, the bottom two fifths of the
	/// view.
	/// </summary>
	public static readonly Vector3 ControlBarPosition = new Vector3(0, -3); // the bar's top is at y = -1
	public static readonly Vector2 ControlBarSize = new Vector2(5.625f, 4f);
	/// <summary>
	/// Row i is for prefab Pipe i: Pipe0 gets Speed 0.3 and Speed2 0.5, Pipe1 to Pipe3 only a
	/// Speed.
	/// </summary>
	public static readonly float[,] PipeSpeeds = { { 0.3f, 0.5f }, { 0.4f, 0 }, { 0.5f, 0 }, { 0.6f, 0 } }; // Speed, Speed2 (0: fixed)
	/// <summary>
	/// Coins per pipe, by the same index.
	/// </summary>
	public static readonly int[] PipeCoins = { 1, 2, 3, 5 };
	/// <summary>
	/// Values for the first three items, the ones built with a Coin component.
	/// </summary>
	public static readonly int[] CoinValues = { 1, 5, 10 };                 // normal, rare, extreme
	public const string NoAdsProductId = "noads";
	public const string DonationProductId = "donation";
	/// <summary>
	/// Used for both the Android and the iOS Unity Ads id.
	/// </summary>
	public const string UnityAdsId = "poo-unity-ads";

	/// <summary>
	/// Set by BuildGame before BuildWorld runs; Falling and Effect put every prefab under it.
	/// </summary>
	static Transform s_prefabs;

	/// <summary>
	/// Components are added by calling the generic AddComponent through reflection, since the types
	/// come in as Type values; they go on in the order given, and a null parent leaves the object a
	/// root.
	/// </summary>
	public static GameObject Make(string name, Transform parent, params System.Type[] components) {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (var type in components) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		return go;
	}

	/// <summary>
	/// Placeholder art: a named sprite whose size, in world units, sets renderer bounds and those
	/// of zero-size box colliders.
	/// </summary>
	static Sprite Art(string name, float width = 1f, float height = 1f) { return new Sprite(name, width, height); }

	static UILabel Label(Transform parent, string name, string text) {
		var label = Make(name, parent, typeof(UILabel)).GetComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UI2DSprite Image(Transform parent, string name, Sprite sprite = null) {
		var image = Make(name, parent, typeof(UI2DSprite)).GetComponent<UI2DSprite>();
		image.sprite2D = sprite;
		return image;
	}

	static SpriteRenderer Renderer(GameObject go, Sprite sprite) {
		var sr = go.AddComponent<SpriteRenderer>();
		sr.sprite = sprite;
		return sr;
	}

	// The loader scene: an Initializer with every Use* flag on.
	public static Initializer BuildInitializer(bool useUnityAds = true) {
		var init = Make("Initializer", null, typeof(Initializer)).GetComponent<Initializer>();
		// The chained assignment turns on all five other service flags; only Unity Ads follows the
		// argument.
		init.UseGoogleAdmob = init.UseGoogleAnalytics = init.UseGameService = init.UseChartBoost = init.UseNoAdPurchase = true;
		init.UseUnityAds = useUnityAds;
		init.AndroidNoAdProductId = init.IosNoAdProductId = NoAdsProductId;
		init.AndroidDonationProductId = init.IosDonationProductId = DonationProductId;
		init.UnityAdsAndroidId = init.UnityAdsIOSId = UnityAdsId;
		return init;
	}

	// The game scene, GameMain last: its Awake creates the managers and shows the title.
	public static void BuildGame() {
		var mainCamera = Make("Main Camera", null, typeof(Camera));
		// The tag is what Camera.main looks for.
		mainCamera.tag = "MainCamera";
		mainCamera.transform.position = new Vector3(0, 0, -10);
		mainCamera.GetComponent<Camera>().orthographicSize = CameraSize;
		// A second camera, with the UICamera component, at size 1.
		Make("Camera", null, typeof(Camera), typeof(UICamera)).GetComponent<Camera>().orthographicSize = 1f;

		var holder = Make("Prefabs", null);
		// Deactivated before any prefab is made under it, so every prefab is inactive in the
		// hierarchy from the start.
		holder.SetActive(false);
		s_prefabs = holder.transform;

		var bar = Make("ControlBar", null, typeof(BoxCollider2D), typeof(TouchColliderObject));
		bar.tag = "ControlBar";
		bar.transform.position = ControlBarPosition;
		// Sized explicitly: the bar has no sprite, and a zero-size box would fall back to its
		// scale.
		bar.GetComponent<BoxCollider2D>().size = ControlBarSize;

		var finger = Make("FingerPrint", null, typeof(FingerPrint));
		Renderer(finger, Art("FingerPrint", 0.5f, 0.5f));
		finger.transform.position = ControlBarPosition;

		var background = Make("Background", null);
		// Each side strip is 2.8 by 10 units, the full height the camera shows.
		Renderer(Make("BackgroundLeft", background.transform), Art("BackgroundLeft", 2.8f, 10f));
		Renderer(Make("BackgroundRight", background.transform), Art("BackgroundRight", 2.8f, 10f));

		// BuildWorld needs s_prefabs, set above.
		BuildSound();
		BuildWorld();
		BuildUI();
		Make("GameMain", null, typeof(GameMain));
	}

	static void BuildSound() {
		var box = Make("SoundBox", null).transform;
		var bgm = Make("BackgroundSoundBox", box, typeof(AudioSource), typeof(BackgrondSoundBox)).GetComponent<BackgrondSoundBox>();
		// Clip order sets the index: 0 is GameMain at 60 seconds, 1 is GameOver at 3.
		bgm.m_audioClipSet = new[] { new AudioClip("GameMain", 60f), new AudioClip("GameOver", 3f) };
		var effect = Make("EffectSoundBox", box, typeof(AudioSource), typeof(EffectSoundBox)).GetComponent<EffectSoundBox>();
		effect.m_audioClipSet = new[] { new AudioClip("Coin", 0.3f), new AudioClip("DestroyShield", 0.5f) };
		var enemy = Make("EnemyEffectSoundBox", box, typeof(AudioSource), typeof(EnemyEffectSoundBox)).GetComponent<EnemyEffectSoundBox>();
		enemy.m_audioClipSet = new[] { new AudioClip("Dog", 1f) };
	}

	// A prefab whose child carries the collider: pipes, items, dogs, mops.
	static GameObject Falling<T>(string name, string childName, string tag, Sprite art, params System.Type[] childComponents) where T : Component {
		// The root holds T and sits under the prefab holder; the child holds the tag, art, a
		// collider and any extra components.
		var root = Make(name, s_prefabs, typeof(T));
		var child = Make(childName, root.transform);
		child.tag = tag;
		Renderer(child, art);
		// Left at zero size, so the collider takes the art's size.
		child.AddComponent<BoxCollider2D>();
		foreach (var type in childComponents) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(child, null);
		return root;
	}

	static GameObject Effect(string name) {
		// An effect prefab: an Animator, the effect script and 0.5-unit art on one object.
		var go = Make(name, s_prefabs, typeof(Animator), typeof(DestoryObjectEffect));
		Renderer(go, Art(name, 0.5f, 0.5f));
		return go;
	}

	static void BuildWorld() {
		var world = Make("GameWorld", null, typeof(GameWorld)).GetComponent<GameWorld>();
		world.shieldSet = new[] { Art("Shield0"), Art("Shield1"), Art("Shield2"), Art("Shield3") };
		// The shield prefab starts with the first of the four shield sprites.
		world.Shield = Make("Shield", s_prefabs);
		Renderer(world.Shield, world.shieldSet[0]);
		world.playerSet = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			var player = Make("Player" + i, s_prefabs, typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(Rigidbody2D), typeof(Animator), typeof(Player));
			player.GetComponent<SpriteRenderer>().sprite = Art("Poo" + i);
			// Kinematic, so the engine's gravity leaves the players to their scripts.
			player.GetComponent<Rigidbody2D>().isKinematic = true;
			player.GetComponent<Player>().deadPoo = Art("DeadPoo");
			world.playerSet[i] = player;
		}
		world.destroyEnemy = Effect("DestroyEnemy");
		world.destroyShield = Effect("DestroyShield");
		world.destroyCoin = Effect("DestroyCoin");

		var pipes = Make("PipeCreateBox", world.transform, typeof(PipeCreateBox)).GetComponent<PipeCreateBox>();
		pipes.m_enemy = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// The pipe's child is tagged Dead; for i = 1 the prefab Pipe1 gets Speed 0.4, Speed2 0
			// and 2 coins.
			var pipe = Falling<Pipe>("Pipe" + i, "Pipe", "Dead", Art("Pipe" + i, 0.25f, 1.2f), typeof(Dead));
			pipe.GetComponent<Pipe>().Speed = PipeSpeeds[i, 0];
			pipe.GetComponent<Pipe>().Speed2 = PipeSpeeds[i, 1];
			pipe.GetComponent<Pipe>().Coin = PipeCoins[i];
			pipes.m_enemy[i] = pipe;
		}

		var items = Make("ItemCreateBox", world.transform, typeof(ItemCreateBox)).GetComponent<ItemCreateBox>();
		var effects = new[] { typeof(EnemyToCoin), typeof(Power), typeof(Shild), typeof(Slow) };
		items.m_item = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			// Items 0 to 2 carry Coin, 3 to 6 the effect types in order, so i = 4 gets Power;
			// names come from casting i to ItemType.
			var type = i < 3 ? typeof(Coin) : effects[i - 3];
			items.m_item[i] = Falling<Item>(((ItemType)i).ToString(), "Item", "Item", Art(((ItemType)i).ToString(), 0.2f, 0.2f), type);
			// FindChild reaches the Item child made by Falling, where the Coin component sits;
			// item 1 gets 5.
			if (i < 3) items.m_item[i].transform.FindChild("Item").GetComponent<Coin>().coin = CoinValues[i];
		}

		var dogMop = Make("DogMopCreateBox", world.transform, typeof(DogMopCreateBox)).GetComponent<DogMopCreateBox>();
		// Dog and mop are both tagged Dead.
		dogMop.dog = Falling<Dog>("Dog", "Dog", "Dead", Art("Dog", 0.4f, 0.3f), typeof(Dead));
		dogMop.Mop = Falling<Mop>("Mop", "Mop", "Dead", Art("Mop", 0.4f, 0.3f), typeof(Dead));
		dogMop.warning = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			var warning = Make(i == 0 ? "WarningLeft" : "WarningRight", s_prefabs, typeof(Warning));
			Renderer(Make("Warning", warning.transform, typeof(WarningEffect)), Art("Warning", 0.3f, 0.3f));
			var arrow = Make("Arrow", warning.transform, typeof(Arrow));
			// For i = 0 this is (0, 0, 0, 1), no turn; for i = 1 it is (0, 1, 0, 0), a half turn
			// about y, so the right arrow faces the other way.
			arrow.transform.rotation = new Quaternion(0, i, 0, 1 - i);
			dogMop.warning[i] = warning;
		}
	}

	/// <summary>
	/// The path must be Area/Name with a slash: the area under parent is reused or made, and the
	/// panel goes inside it.
	/// </summary>
	static Transform Panel<T>(Transform parent, string path, bool active = true) where T : Component {
		var slash = path.IndexOf('/');
		var area = parent.FindChild(path.Substring(0, slash)) ?? Make(path.Substring(0, slash), parent).transform;
		var panel = Make(path.Substring(slash + 1), area, typeof(T));
		// Passing false leaves a panel hidden from the start, as for the exit and credit panels.
		panel.SetActive(active);
		return panel.transform;
	}

	static void BuildUI() {
		var ui = Make("UIMain", null).transform;
		var pooSet = new Sprite[6];
		for (int i = 0; i < 6; i++) pooSet[i] = Art("Poo" + i);

		Panel<UIBtPause>(ui, "TopRight/UIPause");
		Label(Panel<UIBest>(ui, "TopRight/UIBest"), "LbBest", "");
		// The TopRight area already exists here, made by the Panel calls above; UIBack starts
		// inactive.
		Make("UIBack", ui.FindChild("TopRight")).SetActive(false);

		var coin = Panel<UICoin>(ui, "TopLeft/UICoin");
		Label(coin, "LbCoin", "0");
		Make("BtAddCoin", coin, typeof(UIButton));

		Label(Panel<UIScore>(ui, "Top/UIScore"), "LbScore", "");

		var title = Panel<UITitle>(ui, "Center/UITitle");
		title.GetComponent<UITitle>().m_pooSet = pooSet;
		Image(title, "Poo");

		var menu = Panel<UIMenu>(ui, "Center/UIMenu");
		Make("BtNoAds", menu, typeof(UIButton));

		var result = Panel<UIResult>(ui, "Center/UIResult");
		// Result labels start empty; the two caption labels carry fixed text.
		foreach (var name in new[] { "LbScore", "LbGetCoins", "LbBest" }) Label(result, name, "");
		Label(result, "LbGetCoinsText", "COINS");
		Label(result, "LbBestText", "BEST");

		var item = Panel<UIItem>(ui, "Center/UIItem");
		item.GetComponent<UIItem>().sprite = new[] { Art("ItemOn"), Art("ItemShield"), Art("ItemChance"), Art("ItemCoinDouble") };
		// These button images start without a sprite.
		foreach (var name in new[] { "BtShield", "BtItemChance", "BtCoinDouble" }) Image(item, name);

		BuildStore(Panel<UIStore>(ui, "Center/UIStore"), pooSet);

		var option = Panel<UIOption>(ui, "Center/UIOption");
		Label(option, "LbSound", "SOUND ON");
		Label(option, "LbSensitivity", "SENSITIVITY x1");

		var pause = Panel<UIPause>(ui, "Center/UIPause");
		Make("BtResume", pause, typeof(UIButton));
		Make("BtStop", pause, typeof(UIButton));

		var notice = Panel<UINotice>(ui, "Center/UINotice");
		foreach (var name in new[] { "LbNoticeStartItem", "LbGetCoin", "LbGetDogMop", "LbNoticeBest" }) Label(notice, name, "");
		Image(notice, "NoticeNewRecord", Art("NewRecord"));

		var exit = Panel<UIExit>(ui, "Center/UIExit", false);
		Make("BtYes", exit, typeof(UIButton));
		Make("BtNo", exit, typeof(UIButton));

		Panel<UIGameCenter>(ui, "Center/UIGameCenter");
		Panel<UICredit>(ui, "Center/UICredit", false);
	}

	/// <summary>
	/// Store texts, one per coin cell, by index.
	/// </summary>
	static readonly string[] s_coinItems = { "NO ADS", "COIN INFINITY", "NO ADS + COIN INFINITY", "VIDEO +500 COINS" };
	static readonly string[] s_coinPrices = { "$0.99", "$1.99", "$2.49", "FREE" };
	static readonly string[] s_pooPrices = { "0", "200", "500", "1000", "5000", "10000" };

	static void BuildStore(Transform store, Sprite[] pooSet) {
		var tab = Make("Tab", store).transform;
		// Tab buttons BtPoo and BtCoin, each with a label LbPoo or LbCoin reading POO or COIN.
		foreach (var name in new[] { "Poo", "Coin" }) Label(Make("Bt" + name, tab, typeof(UIButton)).transform, "Lb" + name, name.ToUpper());

		// Nesting is Tab/TabPoo/Scroll View/Grid, with cells named 0 to 5 below.
		var pooGrid = Make("Grid", Make("Scroll View", Make("TabPoo", tab).transform, typeof(UIScrollView)).transform).transform;
		for (int i = 0; i < 6; i++) {
			var cell = Make(i.ToString(), pooGrid, typeof(UIButton), typeof(UIStorePoo)).transform;
			Image(cell, "Poo", pooSet[i]);
			Image(cell, "PooCoin", Art("PooCoin"));
			Label(cell, "LbPooName", "POO " + i);
			Label(cell, "LbPooPrice", s_pooPrices[i]);
			Label(cell, "LbSelect", "SELECT");
		}

		var coinGrid = Make("Grid", Make("Scroll View", Make("TabCoin", tab).transform, typeof(UIScrollView)).transform).transform;
		for (int i = 0; i < 4; i++) {
			// Coin cells also carry a BoxCollider and a UI2DSprite of their own.
			var cell = Make(i.ToString(), coinGrid, typeof(UIButton), typeof(BoxCollider), typeof(UI2DSprite), typeof(UIStoreCoin)).transform;
			Label(cell, "LbSalesExplain", s_coinItems[i]);
			Label(cell, "LbPrice", s_coinPrices[i]);
			Label(cell, "LbNotice", "");
			// Each coin cell's Image child shows the SoldOut art.
			Image(cell, "Image", Art("SoldOut"));
		}
	}

	// The ad test scene: just that component.
	public static void BuildAdTest() {
		Make("AdvertisementTest", null, typeof(AdvertisementTest));
	}
}
