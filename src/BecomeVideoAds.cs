/*
 * Wraps Unity Ads so a scene object can play a video and announce, through a static event, that
 * the viewer watched it to the end. Start initializes the ad service only on supported platforms.
 * showVideo forwards to showUnityAd, which does nothing unless an ad is ready.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class BecomeVideoAds : MonoBehaviour
{

    private static BecomeVideoAds _instance;

    public static event System.Action BecomeVideoAdsFinished;

    public static BecomeVideoAds Instance
    {
        get
        {
            // Finds the first instance in the scene on first access and caches it; stays null if
            // the scene has none.
            if (_instance == null)
                _instance = FindObjectOfType(typeof(BecomeVideoAds)) as BecomeVideoAds;

            return _instance;
        }
    }

    // Use this for initialization
    void Start () {

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_GAME_ID", false);
        }
    }


    public void showVideo()
    {
        showUnityAd();
    }

    public void showUnityAd()
    {
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            // Only a Finished result raises the event, so skipped or failed videos notify no
            // subscriber.
            options.resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                {
                    if (BecomeVideoAdsFinished != null)
                        BecomeVideoAdsFinished();
                }
            };

            Advertisement.Show(null, options);
        }
    }
}
