/*
 * Central hub for back-key, app-pause and game pause/resume events, with each kind fanned out to a
 * list of registered callbacks. Initialize must run first: it creates the lists and starts a
 * coroutine that polls Escape every frame. On a back press the ad manager gets first chance, and
 * the registered callbacks run only if it declines. Pause and Resume switch Time.timeScale between
 * 0 and 1, and IsPaused reads that value back.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PelbeLor.Library.Unity;

namespace PelbeLor {

public class SystemManager : TMonoSingleton<SystemManager> {
    
    // 백키 이벤트
    private List<VoidCallback> m_onBackPressCallback;
    
    // Application 이벤트
    private List<BoolCallback> m_onApplicationPauseCallback;
    
    // Update 이벤트(Pause될때)
    private List<VoidCallback> m_onUpdatePauseCallback;
    
    // Update 이벤트(Resume될때)
    private List<VoidCallback> m_onUpdateResumeCallback;

    // ------------------------------------------------------------------
    public bool IsPaused {
        get {
            // True only when timeScale is exactly 0; any other slowed-down value counts as
            // running.
            return (0.0f == Time.timeScale);
        }
    }
	
    //-------------------------------------------------------------------
    override public void Initialize() {
        m_onBackPressCallback = new List<VoidCallback>();
        m_onApplicationPauseCallback = new List<BoolCallback>();
        m_onUpdatePauseCallback = new List<VoidCallback>();
        m_onUpdateResumeCallback = new List<VoidCallback>();
        
        // The coroutine runs for the object's lifetime and reacts to input from the frame the
        // singleton initialises.
        StartCoroutine(PauseCoroutine());
    }
    
    //--------------------------------------------------------------------
    void OnApplicationPause(bool pauseStatus) {
        // Unity may call this before Initialize has created the list, hence the null check.
        if (m_onApplicationPauseCallback != null) {
            foreach (var callback in m_onApplicationPauseCallback) {
                callback(pauseStatus);
            }
        }
    }

    //--------------------------------------------------------------------
    IEnumerator PauseCoroutine() {
        var delayTime = DateTime.UtcNow;
        
        while (true) {
            // Uses wall-clock UTC time, so the debounce keeps working while timeScale is 0; each
            // yield below waits one frame, so this check runs every frame.
            if (delayTime <= DateTime.UtcNow && Input.GetKey(KeyCode.Escape)) {
                // 0.2초 동안은 키 입력을 받지 않게 설정
                delayTime = DateTime.UtcNow.AddSeconds(0.2f);
                
                // Back-press callbacks run only when the ad manager reports it did not handle the
                // key.
                if (!DRABEROAdManager.Instance.OnBackPressed()) {
                    if (m_onBackPressCallback != null) {
                        foreach (var callback in m_onBackPressCallback) {
                            callback();
                        }
                    }
                }
            }
            
            yield return null;
        }
    }
    
    // 게임 일시 정지
    public void Pause() {
        Time.timeScale = 0.0f;
        
        if (m_onUpdatePauseCallback != null) {
            foreach (var callback in m_onUpdatePauseCallback) {
                callback();
            }
        }
    }
    
    // 게임 재개
    public void Resume() {
        // Resume always restores a timeScale of 1, not whatever value was in effect before Pause.
        Time.timeScale = 1.0f;
        
        if (m_onUpdateResumeCallback != null) {
            foreach (var callback in m_onUpdateResumeCallback) {
                callback();
            }
        }
    }
    
    // 정상적 앱 종료
    public void Quit() {
        Application.Quit();
    }
    
    // -----------------------------------------------------------------
    public void SetOnBackPressCallback(VoidCallback callback) {
        // Duplicates are skipped by delegate equality; the list must already exist, so this needs
        // Initialize to have run.
        if (m_onBackPressCallback.Find(x => x == callback) == null) {
            m_onBackPressCallback.Add(callback);
        }
    }
    
	// -----------------------------------------------------------------
    public void SetOnApplicationPauseCallback(BoolCallback callback) {
        if (m_onApplicationPauseCallback.Find(x => x == callback) == null) {
            m_onApplicationPauseCallback.Add(callback);
        }
    }
    
	// -----------------------------------------------------------------
    public void SetOnUpdatePauseCallback(VoidCallback callback) {
        if (m_onUpdatePauseCallback.Find(x => x == callback) == null) {
            m_onUpdatePauseCallback.Add(callback);
        }
    }
    
	// -----------------------------------------------------------------
    public void SetOnUpdateResumeCallback(VoidCallback callback) {
        if (m_onUpdateResumeCallback.Find(x => x == callback) == null) {
            m_onUpdateResumeCallback.Add(callback);
        }
    }
}

}
