/*
 * Boots the app from Start. It logs device and GPU details, keeps the screen awake and applies the
 * inspector frame rate. It then creates managers in a fixed order: the ad manager, the default
 * managers, product registration, then optional analytics and game services. Inspector flags pick
 * which ad networks and services start. The runtime platform picks the Android or iOS IDs. Any
 * other platform skips Unity Ads setup and product registration.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace PelbeLor {
	/* Manager들을 호출하고 초기화 시키고 관리
	 */
	public class Initializer : MonoBehaviour {
		/// <summary>
		/// Inspector switches read once in Start. Changing them later has no effect.
		/// </summary>
		public bool UseGoogleAdmob;
		public bool UseGoogleAnalytics;
		public bool UseGameService;
		public bool UseChartBoost;
		public bool UseNoAdPurchase;
		public bool UseUnityAds;
		public int TargetFrameRate = 60;

		public string IosNoAdProductId = string.Empty;
		public string AndroidNoAdProductId = string.Empty;

		public string IosDonationProductId = string.Empty;
		public string AndroidDonationProductId = string.Empty;

		public string UnityAdsAndroidId = string.Empty;
		public string UnityAdsIOSId = string.Empty;

		void Start () {
			Debug.Log("deviceModel" + SystemInfo.deviceModel);
			Debug.Log("deviceName" + SystemInfo.deviceName);
			Debug.Log("deviceType" + SystemInfo.deviceType.ToString());
			Debug.Log("graphicsDeviceID" + SystemInfo.graphicsDeviceID.ToString());
			Debug.Log("graphicsDeviceVendorID" + SystemInfo.graphicsDeviceVendorID.ToString());
			Debug.Log("graphicsDeviceName" + SystemInfo.graphicsDeviceName);
			Debug.Log("graphicsDeviceVendor" + SystemInfo.graphicsDeviceVendor);
			Debug.Log("graphicsDeviceVersion" + SystemInfo.graphicsDeviceVersion);

			// Tells Mono's XmlSerializer to use reflection rather than generated code.
			System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			Debug.Log(Screen.dpi.ToString());

			Application.targetFrameRate = TargetFrameRate;
			System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

			// initPurchase must run after initDefaultManager, because PurchaseManager.Instance is
			// created there.
			initAd();
			initDefaultManager();
			initPurchase();

			if(UseGoogleAnalytics) {
				GoogleAnalytics.StartTracking();
			}
			if(UseGameService) {
				GameServiceManager.Create();
			}
		}

		private void initDefaultManager() {
			PurchaseManager.Create();
			SystemManager.Create();			// 시스템매니저 초기화
			OptionManager.Create();			// 환경설정 매니저 초기화
			ShareManager.Create();
			TouchManager.Create();
		}

		private void initAd() {
			DRABEROAdManager.Create();
			// Create must come first so that Instance is set before the Init calls.
			DRABEROAdManager adMgr = DRABEROAdManager.Instance;
			if (UseGoogleAdmob) {
				adMgr.InitAdMob();
			}
			if (UseChartBoost) {
				adMgr.InitChartBoost();
			}
			if (UseUnityAds) {
				// There is no default case, so the editor and other platforms never get
				// InitUnityAds.
				switch (Application.platform) {
				case RuntimePlatform.Android:
					adMgr.InitUnityAds(UnityAdsAndroidId);
					break;
				case RuntimePlatform.IPhonePlayer:
					adMgr.InitUnityAds(UnityAdsIOSId);
					break;
				}
			}
		}

		private void initPurchase() {
			// On platforms other than Android and iPhone, no basic products are registered.
			switch (Application.platform) {
			case RuntimePlatform.Android :
				PurchaseManager.Instance.InitBasicProduct(AndroidNoAdProductId, AndroidDonationProductId);
				break;
			case RuntimePlatform.IPhonePlayer :
				PurchaseManager.Instance.InitBasicProduct(IosNoAdProductId, IosDonationProductId);
				break;
			}
		}
		

	}
}
