/*
 * Starts Unity Ads in Awake when the platform supports it, and each frame draws three buttons that
 * each show an ad from a different named zone. Each show pauses the game and logs the ShowResult
 * it gets back.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class AdvertisementTest : MonoBehaviour
{
    void Awake ()
    {
        if (Advertisement.isSupported)
        {
            // Lets ads be downloaded ahead of time, so isReady() can turn true before any Show
            // call.
            Advertisement.allowPrecache = true;
            // The false second argument turns test mode off.
            Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
        }
        else
        {
            Debug.Log ("Platform not supported");
        }
    }

    void OnGUI ()
    {
        // The label only mirrors isReady(). The click branch calls Show without checking it.
        if (GUI.Button (new Rect(10, 10, 200, 100), Advertisement.isReady() ? "Show Video Ad" : "Waiting..."))
        {
            Advertisement.Show("defaultVideoAndPictureZone", new ShowOptions {
                pause = true,
                resultCallback = delegate(ShowResult result) { Debug.Log(result.ToString()); }
            });
        }
        if (GUI.Button (new Rect(10, 210, 200, 100), Advertisement.isReady() ? "Show Picture Ad" : "Waiting..."))
        {
            Advertisement.Show("pictureZone", new ShowOptions {
                pause = true,
                resultCallback = delegate(ShowResult result) { Debug.Log(result.ToString()); }
            });
        }
        if (GUI.Button (new Rect(10, 410, 200, 100), Advertisement.isReady() ? "Show Rewarded Ad" : "Waiting..."))
        {
            Advertisement.Show("rewardedVideoZone", new ShowOptions {
                pause = true,
                resultCallback = delegate(ShowResult result) { Debug.Log(result.ToString()); }
            });
        }
    }

	private static Action<ShowResult> sc = delegate(ShowResult result) {
	};
	private static Action<ShowResult> se;
	private static Action<ShowResult> sf = delegate(ShowResult result) {
	};
}
