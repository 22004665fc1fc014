/*
 * Main menu whose buttons hand off to other panels through UIManager or to the ad manager.
 * Initialize hides the remove-ads button once that purchase is owned.
 */
using UnityEngine;
using PelbeLor;

public class UIMenu : UIBase
{

    // Build Menu
    public void Initialize()
    {
        if (PurchaseManager.Instance.IsNoAdsPurchased())
        {
            transform.FindChild("BtNoAds").gameObject.SetActive(false);
        }
    }
    //===============================================Button Event Start===============================================
    // Ranking
    public void OnClickRanking()
    {
        UIManager.Instance.GameCenter();
    }

    // More Application
    public void OnClickMore()
    {
        DRABEROAdManager.Instance.ShowChartBoostMoreApps();
    }

    // Option
    public void OnClickSetting()
    {
        UIManager.Instance.Option();
    }

    //Store
    public void OnClickStore()
    {
        // The store button passes true, while the coin button below passes false. UIItem also
        // passes false when the player cannot afford an item.
        UIManager.Instance.Store(true);
    }

    public void OnClickStoreCoin()
    {
        UIManager.Instance.Store(false);
    }
    //===============================================Button Event End=================================================
}
