/*
 * Singleton that finds every UI panel under the scene object "UIMain", initializes each one, and
 * opens or closes them as sets for the title, in-game and result screens. The public m_uiState
 * records which screen is active. It is 0 on the title and after Pause, 1 in game, and
 * GameManager.UISTATE.UI_END on the result screen. It also decides how back presses, app pauses
 * and drags on "ControlBar" are handled. Back presses go first to the modal panels, then open
 * pause or exit. Drags either start a game or slide the player sideways within GameManager's
 * limit.
 */
using UnityEngine;
using System.Collections.Generic;
using PelbeLor.Library.Unity;
using PelbeLor;

public class UIManager : TMonoSingleton<UIManager> {
	public class UI_STATE {
		/// <summary>
		/// OnBackPressed ignores back presses in this state. MoveBtnClick ignores any state above
		/// 1.
		/// </summary>
		public const int DEAD = 2;
	}

	/// <summary>
	///  UI들은 Awake에서 Find처리하면 안됨. Awake에서 GameObject.Find를 할 수 없음
	///  1. 타이틀
	///  2. 게임 중
	///  3. 결과
	/// </summary>
	/// 

	private UITitle m_uiTitle;
	private UIMenu m_uiMenu;
	private UICoin m_uiCoin;
	private UIItem m_uiItem;
	private UIResult m_uiResult;
	private UIBtPause m_uiBtPause;
	private UIScore m_uiScore;
	private UIBest m_uiBest;
	private UIStore m_uiStore;
	private UIOption m_uiOption;
	private UIPause m_uiPause;
	private UINotice m_uiNotice;
	private UIExit m_uiExit;
	private UIGameCenter m_uiGameCenter;

	public UICoin uiCoin{ get { return m_uiCoin; } }
	public UIItem uiItem{ get { return m_uiItem; } }

	public int m_uiState;
	/// <summary>
	/// Panels asked first on a back press, in the order they are added in Initialize.
	/// </summary>
	private List<IUI> m_uiList;

	private UICredit m_uiCredit;

	public UICredit uiCredit{ get { return m_uiCredit; } }

	private GameObject m_uiBack;
	public GameObject uiBack{ get { return m_uiBack; } }

	public override void Initialize () {
		// GameObject.Find returns null if "UIMain" is absent or inactive, so .transform would then
		// throw. Every FindChild path below must likewise exist.
		Transform tUiMain = GameObject.Find("UIMain").transform;

		m_uiBtPause = tUiMain.FindChild("TopRight/UIPause").GetComponent<UIBtPause>();
		m_uiCoin = tUiMain.FindChild("TopLeft/UICoin").GetComponent<UICoin>();
		m_uiTitle = tUiMain.FindChild("Center/UITitle").GetComponent<UITitle>();
		m_uiMenu = tUiMain.FindChild("Center/UIMenu").GetComponent<UIMenu>();
		m_uiResult = tUiMain.FindChild("Center/UIResult").GetComponent<UIResult>();
		m_uiItem = tUiMain.FindChild("Center/UIItem").GetComponent<UIItem>();
		m_uiScore = tUiMain.FindChild("Top/UIScore").GetComponent<UIScore>();
		m_uiBest = tUiMain.FindChild("TopRight/UIBest").GetComponent<UIBest>();
		m_uiStore = tUiMain.FindChild("Center/UIStore").GetComponent<UIStore>();
		m_uiOption = tUiMain.FindChild("Center/UIOption").GetComponent<UIOption>();
		m_uiPause = tUiMain.FindChild("Center/UIPause").GetComponent<UIPause>();
		m_uiNotice = tUiMain.FindChild("Center/UINotice").GetComponent<UINotice>();
		m_uiExit = tUiMain.FindChild("Center/UIExit").GetComponent<UIExit>();
		m_uiGameCenter = tUiMain.FindChild("Center/UIGameCenter").GetComponent<UIGameCenter>();
		m_uiCredit = tUiMain.FindChild("Center/UICredit").GetComponent<UICredit>();
		m_uiCredit = tUiMain.FindChild("Center/UICredit").GetComponent<UICredit>();
		m_uiBack = tUiMain.FindChild("TopRight/UIBack").GetComponent<Transform>().gameObject;

		m_uiTitle.Initialize();
		m_uiCoin.Initialize();
		m_uiItem.Initialize();
		m_uiResult.Initialize();
		m_uiScore.Initialize();
		m_uiBest.Initialize();
		m_uiStore.Initialize();
		m_uiOption.Initialize();
		m_uiNotice.Initialize();
		m_uiMenu.Initialize();
		m_uiBtPause.Initialize();
		m_uiPause.Initialize();
		m_uiExit.Initialize();
		m_uiGameCenter.Initialize();
		m_uiCredit.Initialize();

		// Order decides priority. OnBackPressed stops at the first panel here that reports it
		// handled the press.
		m_uiList = new List<IUI>();
		m_uiList.Add(m_uiStore);
		m_uiList.Add(m_uiExit);
		m_uiList.Add(m_uiPause);
		m_uiList.Add(m_uiCredit);
		m_uiList.Add(m_uiOption);
		m_uiList.Add(m_uiGameCenter);

		m_uiState = 0;

		// SystemManager.Instance must already exist when these callbacks are registered.
		SystemManager.Instance.SetOnBackPressCallback(OnBackPressed);
		SystemManager.Instance.SetOnApplicationPauseCallback(OnApplicationPauseCallback); 
		TouchUtility.SetCallback("ControlBar", MoveBtnClick, 0);
		// Buying either the no-ads product or "noadscoininfinity" turns ads off for the session.
		if (PurchaseManager.Instance.IsNoAdsPurchased() || PurchaseManager.Instance.IsProductPurchased("noadscoininfinity")) {
			DRABEROAdManager.Instance.ActivateNoAds();
		}
	}

	/// <summary>
	/// 타이틀 화면으로 설정
	/// </summary>
	/// 

	public void Title(float bestScore) {		// 타이틀 화면
		m_uiCoin.Open();
		m_uiBtPause.Close();
		m_uiScore.Close();
		m_uiTitle.Open();
		m_uiResult.Close();
		m_uiMenu.Open();
		m_uiItem.Open();
		m_uiBest.Open();
		m_uiStore.Close();
		m_uiOption.Close();
		m_uiPause.Close();
		m_uiNotice.Close();
		m_uiGameCenter.Close();
		// The interstitial only shows after a run scoring at least 3. A score of 2.9 shows none.
		if(GameManager.Instance.GetCurrentScore() >= 3f) {
			DRABEROAdManager.Instance.ShowAdMobInterstisial(false);
		}

		// State 0 lets a drag on the control bar start a new game.
		m_uiState = 0;
		SetBest(bestScore);
		m_uiItem.InitItemState();
		m_uiNotice.End();
		TouchManager.Instance.isTouchEnabled = true;
		GameManager.Instance.SetBackgroundColor(true);
	}

	public void Game() {		// 인게임 화면
		m_uiCoin.Open();
		m_uiBtPause.Open();
		m_uiScore.Open();
		m_uiTitle.Close();
		m_uiResult.Close();
		m_uiMenu.Close();
		m_uiItem.Close();
		m_uiBest.Close();
		m_uiStore.Close();
		m_uiOption.Close();
		m_uiPause.Close();
		m_uiNotice.Open();
		m_uiGameCenter.Close();

		m_uiState = 1;
		TouchManager.Instance.isTouchEnabled = true;
	}

	public void Result(bool newRecord = false) {					// 결과
		m_uiCoin.Open();
		m_uiBtPause.Close();
		m_uiScore.Close();
		m_uiTitle.Close();
		m_uiResult.Open();
		m_uiMenu.Open();
		m_uiItem.Open();
		m_uiBest.Close();
		m_uiStore.Close();
		m_uiOption.Close();
		m_uiPause.Close();
		m_uiNotice.Open();
		m_uiGameCenter.Close();
		GameManager.Instance.SetBackgroundColor(true);

		/// admob 광고
		if(GameManager.Instance.GetCurrentScore() >= 3f) {
			DRABEROAdManager.Instance.ShowAdMobInterstisial(false);
		}
		// Any value above 1 makes MoveBtnClick ignore drags on this screen.
		m_uiState = GameManager.UISTATE.UI_END;
		m_uiNotice.End();
		m_uiItem.InitItemState();
		m_uiResult.NewRecord(newRecord);
		TouchManager.Instance.isTouchEnabled = true;
	}

	public void GameCenter() {		// 게임센터 화면
		m_uiGameCenter.Open();
		// Touch stays off until Title, Game or Result turns it back on.
		TouchManager.Instance.isTouchEnabled = false;
	}

	public void Pause() {
		m_uiPause.Open();
		// With state 0, a back press opens Exit instead of Pause. Backgrounding the app also no
		// longer calls PauseGame.
		m_uiState = 0;
	}

	public void Store(bool isPoo = true) {				// 메된 상점
		m_uiStore.Open();
		m_uiStore.SetIsPoo(isPoo);
		m_uiStore.StorePoo();
	}

	public void Option() {
		m_uiOption.Open();
	}

	public void Exit() {
		m_uiExit.Open();
	}

	public void UINoticeClose() {
		m_uiNotice.Close();
	}

	public void SetTitleDraw(int id) {
		m_uiTitle.SetTitleDraw(id);
	}

	public void SetCurrentScore(float score)			// 인게임 점수 설정
	{ 
		m_uiScore.SetScore(score); 
	}

	public void SetResultScore(float score)					// 결과 점수 설정
	{ 
		m_uiResult.SetScore(score);
	}

	public void SetBestScore(float best)						// 결과 베스트 점수 설정
	{ 
		m_uiResult.SetBest(best); 
	}

	public void SetCurrentCoin(int coin)			// 인게임 코인 설정
	{ 
		m_uiCoin.SetCoins(coin);
	}

	public void SetResultGetCoins(int coin)					// 결과 획득 코인 설정
	{ 
		m_uiResult.SetResultGetCoins(coin);
	}

	public void SetBest(float best = 0)					// 인게임 베스트 점수 설정
	{ 
		m_uiBest.SetBest(best); 
	}

	public void SetItemTimer(float time)				// 시간설정
	{
		// A zero or negative time hides the timer label instead of showing 0.
		if(time <= 0.0f) {
			m_uiNotice.LbNoticeClose();
		}
		else {
			m_uiNotice.LbNoticeOpen();
			m_uiNotice.SetTime(time);
		}
	}

	public void SetReady()			// ReadyGo 준비
	{
		m_uiNotice.SetReady();
	}
	public void SetStart()
	{
		m_uiNotice.SetStart();
	}

	public bool IsStart()
	{
		return m_uiNotice.IsStart();
	}

	public bool IsItemShield()
	{
		return m_uiItem.IsItemShield();
	}
	public bool IsItemChance()
	{
		return m_uiItem.IsItemChance();
	}

	public bool IsItemCoinDouble()
	{
		return m_uiItem.IsItemCoinDouble();
	}

	public void NoticeGetCoins(int coin, string name)
	{
		// Only these two exact names get the special notice. Every other name gets the plain coin
		// notice.
		if(name == "Dog" || name == "Mop") {
			m_uiNotice.NoticeGetMopDog(coin, name);
		} else {
			m_uiNotice.NoticeGetCoins(coin);
		}
	}

	public void NoticeBest()
	{
		m_uiNotice.NoticeBest();
	}

	public void NoticeBestClose()
	{
		m_uiNotice.LbNoticeBestClose();
	}
	public void NoticeNewRecord()
	{
		m_uiNotice.NoticeNewRecord();
	}

	public void NoticeNewRecordClose()
	{
		m_uiNotice.NoticeNewRecordClose();
	}

	public void OnBackPressed () {
		if( m_uiState == UI_STATE.DEAD )
			return;

		// The first panel that returns true consumes the press. Otherwise the press falls through
		// to Pause or Exit.
		for(int ii = 0, max = m_uiList.Count; ii < max; ii++) {
			if(m_uiList[ii].OnBackPressed())
				return;
		}

		if( m_uiState == 1 ) {
			m_uiPause.Open();
		} else {
			m_uiExit.Open();
		}
	}
	public void OnApplicationPauseCallback (bool pauseStatus) {
		// true means the app is going to the background. Only a running game (state 1) is paused.
		// Coming back shows an interstitial with the argument true.
		if(pauseStatus) {
			if( m_uiState == 1 ) {
				GameManager.Instance.PauseGame();
			}
		} else {
			DRABEROAdManager.Instance.ShowAdMobInterstisial(true);
		}
	}

	/// <summary>
	/// Set when a drag starts the game, so the first in-game touch event only re-anchors and does
	/// not move the player.
	/// </summary>
	public bool m_isStart;

	private Vector3 m_startPos;

	/// <summary>
	/// type 0 records the anchor position and type 1 compares against it. On the title screen, type
	/// 2 is ignored.
	/// </summary>
	private void MoveBtnClick(TouchPhase phase, Vector3 pos, int type) {
		if(m_uiState > 1)
			return;

		if(m_uiState < 1) { // 타이틀
			if(type == 2)
				return;

			if(type == 0) {
				m_startPos = pos;
				m_uiState = 0;
				return;
			} else if(type == 1) {
				if(m_uiState == GameManager.UISTATE.UI_END)
					return;

				// A start of (0,0) and a touch at (0.05,0.2) start the game, because the y
				// difference of 0.2 exceeds 0.1.
				if(Mathf.Abs(m_startPos.x - pos.x) > 0.1f || Mathf.Abs(m_startPos.y - pos.y) > 0.1f) {
					m_isStart = true;
					GameManager.Instance.StartGame();
				}
			}
		} else if(m_uiState == 1) { // 인게임
			if(m_isStart) {
				m_isStart = false;
				m_startPos = pos;
				return;
			}

			if(type == 0) {
				m_startPos = pos;
				return;
			}
			
			Vector3 playerPos = GameManager.Instance.GetPlayerTransform().position;
			// With an anchor x of 1.0, a touch x of 1.5 and a sensitivity of 2, mvX = -(1.0-1.5)*2
			// = 1.0, so the player moves right by 1.
			float mvX = -(m_startPos.x - pos.x) * GameManager.Instance.GetTouchSensitivity();
			playerPos.x += mvX;
			// Clamps to the limit with the sign kept. A limit of 3 with x = -3.4 gives -3.
			if(Mathf.Abs(playerPos.x) > GameManager.Instance.PlayerDestroyPosition()) {
				playerPos.x = IsPositive(playerPos.x) * GameManager.Instance.PlayerDestroyPosition();
			}
			GameManager.Instance.SetPlayerPosition(playerPos);

			// Re-anchoring on every event makes each move relative to the previous event, not to
			// where the drag started.
			m_startPos = pos;
		}
		GameManager.Instance.MoveFingerPrint(pos);
	}

	/// <summary>
	/// Returns -1 for 0. It is only called when |x| exceeds the limit.
	/// </summary>
	private int IsPositive(float x) {
		return x > 0 ? 1 : -1;
	}
}
