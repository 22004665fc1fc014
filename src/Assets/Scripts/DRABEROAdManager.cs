/*
 * Wraps several ad and promotion services behind one singleton: AdMob banners and interstitials
 * through the UM_AdManager singleton, Chartboost interstitials, more-apps and rewarded video,
 * Unity Ads, and a native rate-us popup. Each service is switched on by its Init method, and each
 * IsUse property combines that flag with the no-ads flag, so once ActivateNoAds runs (directly,
 * from CheckNoAds after a recorded purchase, or from OnNoAdsPurchase) the Show methods that check
 * those properties return at once. Banners are tracked by integer ids where 0 means none, and the
 * load callbacks keep those ids and the interstitial loaded flag current. The time of the last
 * interstitial is kept in PlayerPrefs as a Unix timestamp, so the minimum interval between
 * interstitials holds across restarts.
 */
using UnityEngine;
using System;
using PelbeLor.Library;
using PelbeLor.Library.Unity;
using ChartboostSDK;
using UnionAssets.FLE;
using UnityEngine.Advertisements;

namespace PelbeLor {
public class DRABEROAdManager : TMonoSingleton<DRABEROAdManager> {
    /// <summary>
    /// PlayerPrefs key holding the last interstitial time as an int Unix timestamp; Initialize
    /// reads it and ShowAdMobInterstisial rewrites it.
    /// </summary>
    private const string m_lastAdMobInterstisialTimeKey = "LastAdmobInterstisialTimeAd";						// AdMob Interstisial 마지막 보여주줸 시간 Key

	//------------------------------------------------------------
    private bool m_isUseAdMob = false;
    /// <summary>
    /// Id returned by CreateAdBanner for the main banner; 0 means none has been created or the last
    /// load failed, and either case makes the next ShowAdMobBanner request a new banner.
    /// </summary>
    private int m_adMobBannerId = 0;
    /// <summary>
    /// Id of the medium-rectangle banner, with the same 0 convention; it is first requested when
    /// the main banner finishes loading.
    /// </summary>
    private int m_adMobMiddleBannerId = 0;
    
    // -------------------------------------------------------------
    private bool m_isUseChartBoost = false;
    
    // -------------------------------------------------------------
    private string m_rateUsAppId = string.Empty;
    
    //--------------------------------------------------------------
    private bool m_isNoAdModeActivate = false;
    
    //--------------------------------------------------------------
    private bool m_isInitRateUs = false;
    private bool m_isInitUseUnityAds = false;
    
    // -------------------------------------------------------------
    public int AdMobInterstiscialDelayCount = 5;																// AdMob Interstisial 보여주기 시작 횟수
    /// <summary>
    /// Minimum minutes between interstitials; with 0, any elapsed time above zero passes the
    /// interval check.
    /// </summary>
    public int AdMobInterstiscialMinute = 0;																	// AdMob Interstisial 보여주는 간격 시간(분)
    /// <summary>
    /// Counts every ShowAdMobInterstisial call, forced ones included; it returns to 0 only when a
    /// call reaches the end, and a count of 1 starts a load instead of a show.
    /// </summary>
    private int m_adMobInterstiscialRequestCount = 0;															// AdMob Interstisial 보여주기 요청 횟수
    private DateTime m_lastAdMobInterstisialTime;																// AdMob Interstisial 마지막 보여준 시간
    private bool m_isInterstitalLoaded = false;																	// AdMob Interstisial 로드 여부
    /// <summary>
    /// Consecutive interstitial load failures; a successful load resets it, and at 3 the failure
    /// handler stops retrying.
    /// </summary>
    private int m_admobFailedCount = 0;																			// AdMob Iterstisial 로드 실패 횟수

    private bool m_isNoTouchAdsEnable = false;
    private float m_kNoTouchAdsTime = 20.0f;
    /// <summary>
    /// Percent chance that an otherwise eligible interstitial request is shown: a roll from 0 to
    /// 100 above 50 skips it, so roughly half pass.
    /// </summary>
    private float m_kAdmobIntersticialProb = 50.0f;
    
    // -------------------------------------------------------------
    public bool IsUseAdMob {
        get {
            // False as soon as no-ads mode is on, even though m_isUseAdMob stays true.
            return m_isUseAdMob && !m_isNoAdModeActivate;
        }
    }
    
    public bool IsUseChartBoost {
        get {
            return m_isUseChartBoost && !m_isNoAdModeActivate;
        }
    }
    
    public bool IsInitRateUs {
        get {
            return m_isInitRateUs;
        }
    }
    
    public bool IsUseUnityAds {
        get {
            return m_isInitUseUnityAds && !m_isNoAdModeActivate;
        }
    }
    
    //-----------------------------------------------------------
    public bool IsNoTouchAdsEnable {
        set {
            m_isNoTouchAdsEnable = value;
        }
        get {
            return m_isNoTouchAdsEnable && !m_isNoAdModeActivate;
        }
    }
    
    // -------------------------------------------------------------
    void Update() {
        if (!IsNoTouchAdsEnable) {
            return;
        }
    }	
	
	// 초기화
    public override void Initialize() {
        // Restores the stored time, or else saves one a full interval in the past so that the
        // interval check does not hold back the first interstitial on a fresh install.
        if (PlayerPrefs.HasKey(m_lastAdMobInterstisialTimeKey)) {
            m_lastAdMobInterstisialTime = Utility.ConvertFromUnixTimestamp(PlayerPrefs.GetInt(m_lastAdMobInterstisialTimeKey));
        }
        else {
            // 두번째 정보를 더하고(값이 -가 될 수 있으니) 저장해줌
            m_lastAdMobInterstisialTime = DateTime.UtcNow.AddMinutes(-AdMobInterstiscialMinute);
            PlayerPrefs.SetInt(m_lastAdMobInterstisialTimeKey, Utility.ConvertToUnixTimestamp(m_lastAdMobInterstisialTime));
        }
    }
    
    public void CheckNoAds() {
        // Relies on PurchaseManager already holding the purchase state when this is called.
        if (PurchaseManager.Instance.IsNoAdsPurchased()) {
            ActivateNoAds();
        }
    }
    
    /// <summary>
    /// m_isNoAdModeActivate is only ever set to true in this class, so no-ads mode lasts for the
    /// session; only the main banner is hidden here.
    /// </summary>
    public void ActivateNoAds() {
        m_isNoAdModeActivate = true;
        
        // Admob 배너 감추기
        HideAdMobBanner();
    }

    // AdMob 초기화
    public void InitAdMob() {
        m_isUseAdMob = true;
        
        // The ad manager is initialised and then kept alive across scene loads, because the banner
        // ids held here refer to its banners.
        SA_Singleton<UM_AdManager>.instance.Init();
        
        DontDestroyOnLoad(SA_Singleton<UM_AdManager>.instance);
        
        // Without a controller the method returns before the interstitial listeners are added, but
        // m_isUseAdMob is already true, so banner calls still go ahead.
        if (GoogleMobileAd.controller == null) {
            return;
        }
        
        // These three events are what set and clear m_isInterstitalLoaded and drive the retry and
        // reload logic below.
        GoogleMobileAd.controller.addEventListener("on_interstitial_ad_loaded", OnAdMobInterstitialLoaded);
        GoogleMobileAd.controller.addEventListener("on_interstitial_ad_failed_loading", OnAdMobInterstitialLoadFailed);
        GoogleMobileAd.controller.addEventListener("on_interstitial_ad_closed", OnAdMobInterstitialClosed);
        
        // Banner는 Banner 보여줄때 초기화함
        // Interstital도 Interstitial 보여줄때 초기화함
    }
    
    //---------------------------------------------------------------
    // Admob Banner 로드 성공 (Delegate)
    public void OnAdMobBannerLoaded() {
        // The medium-rectangle banner is preloaded once, piggybacking on the first successful
        // main-banner load.
        if (m_adMobMiddleBannerId == 0) {
            LoadAdMobMiddleBanner();
        }
    }
    
    // Admob Banner 로드 실패 (Delegate)
    public void OnAdMobBannerLoadFailed() {
        // Clearing the id makes the next ShowAdMobBanner create a fresh banner instead of showing
        // a failed one.
        m_adMobBannerId = 0;
    }
    
    // AdMob Banner 보여주기 (순서대로 보여주기)
    public void ShowAdMobBanner(TextAnchor anchor = TextAnchor.LowerCenter) {
        if (!IsUseAdMob) {
            return;
        }
        
        // Banner를 만들어 놨는지
        if (m_adMobBannerId == 0) {
            // No banner yet: request a smart banner at the given anchor with isOnShow set to true.
            LoadAdMobBanner(anchor, GADBannerSize.SMART_BANNER, true);
        }
        else {
            // Load가 되어 있는지 체크
            if (!SA_Singleton<UM_AdManager>.instance.IsBannerLoaded(m_adMobBannerId)) {
                // A banner that exists but has not loaded is replaced by a new request, whose id
                // overwrites the old one.
                LoadAdMobBanner(anchor, GADBannerSize.SMART_BANNER, true);
            }
            else {
                var banner = SA_Singleton<UM_AdManager>.instance.GetBanner(m_adMobBannerId);
                // The anchor is reapplied on every show, so the same loaded banner can move
                // between positions.
                banner.SetBannerPosition(anchor);
                SA_Singleton<UM_AdManager>.instance.ShowBanner(m_adMobBannerId);
            }
        }
    }
    
    // AdMob Banner 로드 하기
    public void LoadAdMobBanner(TextAnchor anchor = TextAnchor.LowerCenter, GADBannerSize bannerSize = GADBannerSize.SMART_BANNER, bool isOnShow = false) {
        // The returned id replaces any previous one; the two callbacks later keep it or reset it
        // to 0.
        m_adMobBannerId = SA_Singleton<UM_AdManager>.instance.CreateAdBanner(
                                        anchor, bannerSize, 
                                        isOnShow, 
                                        new EventHandlerFunction(OnAdMobBannerLoaded), 
                                        new EventHandlerFunction(OnAdMobBannerLoadFailed));
    }
    
    // AdMob Banner 감추기
    public void HideAdMobBanner() {
        // With id 0 there is nothing to hide, so the call is skipped.
        if (m_adMobBannerId != 0) {
            SA_Singleton<UM_AdManager>.instance.HideBanner(m_adMobBannerId);
        }
    }
    
    //-------------------------------------------------------------
    // Admob MiddleBanner 로드 하기
    public void LoadAdMobMiddleBanner() {
        // The medium rectangle is centred and created with isOnShow false, so it stays hidden
        // until ShowAdMobMiddleBanner shows it.
        m_adMobMiddleBannerId = SA_Singleton<UM_AdManager>.instance.CreateAdBanner(TextAnchor.MiddleCenter, 
                                            GADBannerSize.MEDIUM_RECTANGLE, 
                                            false, 
                                            new EventHandlerFunction(OnAdMobMiddleBannerLoaded), 
                                            new EventHandlerFunction(OnAdMobMiddleBannerLoadFailed));
    }
    
    // Admob MiddleBanner 로드 성공 (Delegate)
    public void OnAdMobMiddleBannerLoaded() {
        
    }
    
    // Admob MiddleBanner 로드 실패 (Delegate)
    public void OnAdMobMiddleBannerLoadFailed() {
        // Resetting to 0 lets the next ShowAdMobMiddleBanner or main-banner load request it again.
        m_adMobMiddleBannerId = 0;
    }
    
    // AdMob MiddleBanner 보여주기 (순서대로 보여주기)
    public void ShowAdMobMiddleBanner() {
        if (!IsUseAdMob) {
            return;
        }
        
        // MiddleBanner를 만들어 놨는지
        if (m_adMobMiddleBannerId == 0) {
            // A banner requested here is normally not loaded yet, so the check below returns and
            // this first call only starts the load.
            LoadAdMobMiddleBanner();
        }
            
        // Load가 되어 있는지 체크
        if (!SA_Singleton<UM_AdManager>.instance.IsBannerLoaded(m_adMobMiddleBannerId)) {
            return;
        }
            
        SA_Singleton<UM_AdManager>.instance.ShowBanner(m_adMobMiddleBannerId);
    }
    
    // AdMob MiddleBanner 감추기
    public void HideAdMobMiddleBanner() {
        if (m_adMobMiddleBannerId != 0) {
            SA_Singleton<UM_AdManager>.instance.HideBanner(m_adMobMiddleBannerId);
        }
    }
    
    public GoogleMobileAdBanner GetMiddleBanner() {
        // Returns null unless the middle banner both exists and has finished loading.
        if (m_adMobMiddleBannerId != 0 && SA_Singleton<UM_AdManager>.instance.IsBannerLoaded(m_adMobMiddleBannerId)) {
            return GoogleMobileAd.controller.GetBanner(m_adMobMiddleBannerId);
        }
        else {
            return null;
        }
    }
    
    //-------------------------------------------------------
    // Admob Interstitial 로드 성공 (Delegate)
    public void OnAdMobInterstitialLoaded() {
        m_isInterstitalLoaded = true;
        m_admobFailedCount = 0;
    }
    
    // Admob Interstitial 로드 실패 (Delegate)
    public void OnAdMobInterstitialLoadFailed() {
        // Example: the first and second failures retry, the third makes the count 3 and stops, so
        // there is one initial load plus two retries until a success resets the count.
        ++m_admobFailedCount;
        if (m_admobFailedCount >= 3) {
            return;
        }
        LoadAdMobInterstitial();
    }
    
    // Admob Interstitial 보여진 후 닫힘 (Delegate)
    public void OnAdMobInterstitialClosed() {
        // The shown ad is used up, so the flag is cleared and the next one is requested straight
        // away.
        m_isInterstitalLoaded = false;
        LoadAdMobInterstitial();
    }
    
    // Admob Interstitial 로드 (Unity Editor 상에선 이것만 호출해서 로드한다.)
    public void LoadAdMobInterstitial() {
        SA_Singleton<UM_AdManager>.instance.LoadInterstiticalAd();
    }
    
    // AdMob Interstisial 보여주기
    public void ShowAdMobInterstisial(bool isForce = false) {
        if (!IsUseAdMob) {
            return;
        }
        
        // Counted before any check, so early returns below still advance the count toward
        // AdMobInterstiscialDelayCount.
        ++m_adMobInterstiscialRequestCount;
        if (!isForce) {
            // Interstitial을 만들어 놨는지 / 횟수는 몇번인지 / Interstitial 보여준지 몇분 되었는지 / Load 되었는지
            if (m_adMobInterstiscialRequestCount == 1) {
                // The very first request after a reset only triggers a load.
                LoadAdMobInterstitial();
                return;
            }
            if (!m_isInterstitalLoaded) {
                return;
            }
            // Example with the default of 5: requests 2 to 4 return here, and request 5 is the
            // first that can show.
            if (AdMobInterstiscialDelayCount > m_adMobInterstiscialRequestCount) {
                return;
            }
            // Shows only when more than AdMobInterstiscialMinute minutes have passed since the
            // stored time, measured in UTC.
            if (AdMobInterstiscialMinute >= (DateTime.UtcNow - m_lastAdMobInterstisialTime).TotalMinutes) {
                return;
            }
            // Last gate is the random roll; a failed roll keeps the count, so the next request is
            // eligible again.
            if (m_kAdmobIntersticialProb < UnityEngine.Random.Range(0.0f, 100.0f)) {
                return;
            }
            
            // Interstitial를 보여줌
            SA_Singleton<UM_AdManager>.instance.ShowInterstiticalAd();
        }
        else {
            // A forced call skips every gate: it shows the loaded ad, or otherwise calls
            // StartInterstitialAd.
            if (!m_isInterstitalLoaded) {
                SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
            }
            else  {
                // Interstitial를 보여줌
                SA_Singleton<UM_AdManager>.instance.ShowInterstiticalAd();
            }
        }
        
        // Interstitial를 보여준 횟수 초기화하고 시간 저장
        m_lastAdMobInterstisialTime = DateTime.UtcNow;
        // Reached only after a show or a forced start, so only these reset the timer and the
        // count; the next request then counts as 1 and loads again.
        PlayerPrefs.SetInt(m_lastAdMobInterstisialTimeKey, Utility.ConvertToUnixTimestamp(m_lastAdMobInterstisialTime));
        m_adMobInterstiscialRequestCount = 0;
    }
    
    //-------------------------------------------------------------
    // ChartBoost 초기화
    public void InitChartBoost() {
        // Caches an interstitial, more-apps and rewarded video at the default location, so the
        // later Show calls can use them.
        m_isUseChartBoost = true;
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheMoreApps(CBLocation.Default);
        // Prefetch video
        Chartboost.cacheRewardedVideo(CBLocation.Default);
        Chartboost.didCloseInterstitial += didCloseInterstitial;
    }
    
    private void didCloseInterstitial(CBLocation location) {
    }
    
    // ChartBoost Interstitial 보여주기
    public void ShowChartBoostInterstiscial() {
        if (!IsUseChartBoost) {
            return;
        }
        
        Chartboost.showInterstitial(CBLocation.Default);
    }
    
    // ChartBoost MoreApps 보여주기
    public void ShowChartBoostMoreApps() {
        Debug.Log("Show More Apps 1");
        Debug.Log("Show More Apps 2");
        Chartboost.showMoreApps(CBLocation.Default);
    }
    
    // ChartBoost Video 보여주기
    public void ShowChartBoostVideo() {
        if (!IsUseChartBoost) {
            return;
        }
        
        Chartboost.showRewardedVideo(CBLocation.Default);
    }
    
    //--------------------------------------------------------------
    public void InitUnityAds(string appId) {
        // The flag is set whether or not the platform is supported, so IsUseUnityAds can be true
        // on a platform where Initialize was never called.
        m_isInitUseUnityAds = true;
        
        if (Advertisement.isSupported) {
            // Precaching is enabled before Initialize, so ads can be fetched ahead of time.
            Advertisement.allowPrecache = true;
            Advertisement.Initialize(appId, false);
            Debug.Log("Unity Ads Init");
        } 
        else {
            Debug.Log("Platform not supported");
        }
    }
    
    public bool IsUnityAdsReady(string zone = null) {
        return Advertisement.isReady(zone);
    }
    
    public void ShowUnityAds(string zone = null, ShowOptions option = null) {
        Advertisement.Show(zone, option);
    }

    //------------------------------------------------------------
    public void InitRateUs(string appId) {
        m_isInitRateUs = true;
        m_rateUsAppId = appId;
    }
    
    // Rateus Popup 띄우기
    public void ShowRateUsPopup() {
        if (!IsInitRateUs) {
            return;
        }

        MobileNativeRateUs rateUsPopup = new MobileNativeRateUs("Like this game?", "Please rate to support future updates!");
        // The single stored id is passed as both the Apple id and the Android app url.
        rateUsPopup.SetAppleId(m_rateUsAppId);
        rateUsPopup.SetAndroidAppUrl(m_rateUsAppId);
        rateUsPopup.Start();
    }

    //------------------------------------------------------------
    public bool OnBackPressed() {
        // True means Chartboost handled the back key; SystemManager runs its own back callbacks
        // only when this returns false.
        return CBExternal.onBackPressed();
    }

    //------------------------------------------------------------
    // 구매완료 or 구매취소(Store에서만)
    public void OnNoAdsPurchase() {
        ActivateNoAds();
    }
}

}
