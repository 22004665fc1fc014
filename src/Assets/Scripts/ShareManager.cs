/*
 * Limits a bonus for sharing to Twitter or Facebook to once every 30 minutes. The last share time
 * is held in memory and mirrored to PlayerPrefs as a Unix timestamp, so the cooldown holds across
 * restarts. Both a completed share and a cancelled one restart the cooldown.
 */
using UnityEngine;
using System;
using PelbeLor.Library;
using PelbeLor.Library.Unity;

namespace PelbeLor {
public class ShareManager : TMonoSingleton<ShareManager> {

    private const string m_kLastBonusShareKey = "LastBonusShareKey";
    private const int m_kShareLimitMinute = 30;
    
    private DateTime m_lastBonusShareTime;
    
    public override void Initialize() {
        if (PlayerPrefs.HasKey(m_kLastBonusShareKey)) {
            m_lastBonusShareTime = Utility.ConvertFromUnixTimestamp(PlayerPrefs.GetInt(m_kLastBonusShareKey));
        }
        else {
            // Seeding exactly one cooldown in the past makes IsBonusShareEnable true right after
            // the first launch.
            m_lastBonusShareTime = DateTime.UtcNow.AddMinutes(-m_kShareLimitMinute);
            saveLastBonusShareTime();
        }
    }

    private void saveLastBonusShareTime() {
        PlayerPrefs.SetInt(m_kLastBonusShareKey, Utility.ConvertToUnixTimestamp(m_lastBonusShareTime));
    }
    
    public bool IsBonusShareEnable() {
        // Strictly later: sharing is enabled only once more than 30 minutes have passed since the
        // last share or cancel.
        return m_lastBonusShareTime.AddMinutes(m_kShareLimitMinute) < DateTime.UtcNow;
    }
    
    public void BonusShare(ShareType type, string message, Texture2D texture) {
        switch (type) {
            case ShareType.kTwitter:
                UM_ShareUtility.TwitterShare(message, texture);
                break;
                
            case ShareType.kFacebook:
                UM_ShareUtility.FacebookShare(message, texture);
                break;
        }
        
        // The cooldown restarts even for a share type that matches no case and posts nothing.
        updateShareTime();
    }
    
    public void CancelBonusShare() {
        updateShareTime();
    }

    private void updateShareTime() {
        m_lastBonusShareTime = DateTime.UtcNow;
        saveLastBonusShareTime();
    }
}

}
