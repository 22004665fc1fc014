/*
 * Starts the game in Awake by creating each manager singleton in a fixed order, with GameManager
 * before AchievementManager, whose checks read it. It then turns off multitouch, enables no-ads
 * when either purchase check is true, and requests the interstitial and banner ads.
 */
using UnityEngine;
using PelbeLor;

public class GameMain : MonoBehaviour
{
    void Awake()
    {
        SystemManager.Create();
        GameServiceManager.Create();
        PurchaseManager.Create();
        OptionManager.Create();
        DRABEROAdManager.Create();
        TouchManager.Create();
        
        SoundManager.Create();
        UIManager.Create();
        GameManager.Create();

        AchievementManager.Create();

        Input.multiTouchEnabled = false;

        if(PelbeLor.PurchaseManager.Instance.IsProductPurchased("noadscoininfinity") || PelbeLor.PurchaseManager.Instance.IsNoAdsPurchased())
        {
            DRABEROAdManager.Instance.ActivateNoAds();
        }
        DRABEROAdManager.Instance.ShowChartBoostInterstiscial();
        DRABEROAdManager.Instance.ShowAdMobBanner(TextAnchor.LowerCenter);
    }
}
