/*
 * Wraps the UM_GameServiceManager singleton and keeps its own connected flag, which gates
 * leaderboard and achievement calls. Initialize keeps the plugin object across scene loads and
 * listens for "player_connected". It also decides from two PlayerPrefs keys whether to log in
 * automatically. OnAndroidPlayerConnected is the only place the flag turns true; Logout clears it.
 * Score and achievement calls are dropped while disconnected. The show-UI calls first ask for a
 * connection and then open the UI anyway.
 */
using UnityEngine;
using UnionAssets.FLE;
using PelbeLor.Library.Unity;

namespace PelbeLor
{
	public class GameServiceManager : TMonoSingleton<GameServiceManager> {

		private const string m_kGooglePlayLoginSuccessKey = "GooglePlaySuccess";
		private const string m_kGooglePlayLoginTryKey = "GooglePlayTry";

		private bool m_isConnected;
		public bool isConnected { 
			get {
				return m_isConnected;
			} 
		}

		void Start () {
		}

		void Update () {
		}

		public override void Initialize() {
			DontDestroyOnLoad(SA_Singleton<UM_GameServiceManager>.instance);

			m_isConnected = false;

			SA_Singleton<UM_GameServiceManager>.instance.addEventListener("player_connected", OnAndroidPlayerConnected);
			// On the first launch there is no try key, so the code logs in. If a later launch
			// finds the try key but no success key, auto-login is skipped. Once any login has
			// succeeded, every launch logs in.
			if(PlayerPrefs.HasKey(m_kGooglePlayLoginTryKey) == false || PlayerPrefs.HasKey(m_kGooglePlayLoginSuccessKey) == true) {
				// The try key is written before connecting, so a cancelled or failed attempt is
				// still remembered on the next launch.
				PlayerPrefs.SetInt(m_kGooglePlayLoginTryKey, 1);
				Login();
			}
		}

		public void Login() {
			SA_Singleton<UM_GameServiceManager>.instance.Connect();
		}

		public void Logout() {
			SA_Singleton<UM_GameServiceManager>.instance.Disconnect();
			m_isConnected = false;
			if(Application.platform != RuntimePlatform.IPhonePlayer) {
				SA_Singleton<GooglePlusAPI>.instance.ClearDefaultAccount();
			}
		}

		public void OnAndroidPlayerConnected(CEvent e) {
			if(PlayerPrefs.HasKey(m_kGooglePlayLoginSuccessKey) == false) {
				PlayerPrefs.SetInt(m_kGooglePlayLoginSuccessKey, 1);
			}
			m_isConnected = true;
		}

		/// <summary>
		/// Connect only starts the attempt. The flag changes later, when the "player_connected"
		/// event fires.
		/// </summary>
		public void CheckConnection() {
			if(!m_isConnected) {
				SA_Singleton<UM_GameServiceManager>.instance.Connect();
			}
		}

		/// <summary>
		/// Increments the achievement. 한번에 increment만큼 더할 수 있음
		/// </summary>
		/// <param name="id"> Achievement_score </param>
		/// <param name="per">Per.</param>
		public void IncrementAchievement(string id, float per) {
			// Calls made while disconnected are silently discarded, not queued for later.
			if(!isConnected) {
				return;
			}
			SA_Singleton<UM_GameServiceManager>.instance.IncrementAchievement (id, per);
		}

		public void IncrementAchievement(UM_Achievement achievement, float per) {
			if(!isConnected) {
				return;
			}
			SA_Singleton<UM_GameServiceManager>.instance.IncrementAchievement (achievement, per);
		}

		/// <summary>
		/// 리더보드에 점수 기록
		/// </summary>
		/// <param name="leaderboard">Leaderboard.</param>
		/// <param name="score">Score.</param>
		public void SubmitScore(UM_Leaderboard leaderboard, int score) {
			if(!isConnected) {
				return;
			}
			SA_Singleton<UM_GameServiceManager>.instance.SubmitScore (leaderboard, score);
		}
		public void SubmitScore(string id, int score) {
			if(!isConnected) {
				return;
			}
			SA_Singleton<UM_GameServiceManager>.instance.SubmitScore (id, score);
		}

		public void ShowLeaderBoardUI(UM_Leaderboard leaderboard) {
			// The UI request follows right away, without waiting for the connection started by
			// CheckConnection.
			CheckConnection();
			SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(leaderboard);
		}

		public void ShowLeaderBoardsUI() {
			CheckConnection();
			SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardsUI();
		}

		public void ShowAchivmentsUI() {
			CheckConnection();
			SA_Singleton<UM_GameServiceManager>.instance.ShowAchievementsUI();
		}
	}
}
