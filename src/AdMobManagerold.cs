/*
 * Holds ad configuration. Start picks the app, banner and interstitial IDs from the inspector
 * fields, or from built-in test IDs when testMode is set. The handler methods record loaded flags
 * when wired to ad events. ShowInterstitial counts its calls and requests an interstitial only
 * once the count exceeds interstitialFrequency, then restarts the count. ShowBanner and HideBanner
 * toggle bannerRequested, so the banner is requested at most once until it is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdMobManagerold : MonoBehaviour
{
    [Header(" Test ")]
    public bool testMode;
    bool bannerRequested = false;

    [Header(" Ids ")]
    public string iOSAppID;
    public string androidAppID;
    string appID;
    [Header(" Ad Types ")]
    public string iOSBannerID;
    public string androidBannerID;
    string bannerID;
    bool bannerLoaded;

    [Header(" Interstitial ")]
    [Tooltip("How many level complete before showing the interstitial")]
    public int interstitialFrequency;
    public string iOSInterstitialID;
    public string androidInterstitialID;
    string interstitialID;

    int interstitialCounter = 0;
    bool interstitialLoaded;
    bool coroutineStarted;

    string iOSTestAppID = "ca-app-pub-3940256099942544~1458002511";
    string androidTestAppID = "ca-app-pub-3940256099942544~3347511713";

    string iOSTestBannerID = "ca-app-pub-3940256099942544/2934735716";
    string androidTestBannerID = "ca-app-pub-3940256099942544/6300978111";

    string iOSTestInterstitialID = "ca-app-pub-3940256099942544/4411468910";
    string androidTestInterstitialID = "ca-app-pub-3940256099942544/1033173712";


    void Start()
    {
        if (!testMode)
        {
            appID = androidAppID;

            bannerID = androidBannerID;

            interstitialID = androidInterstitialID;
        }

        // Runs after the non-test branch, so test mode overrides the configured IDs.
        if (testMode)
        {
            appID = androidTestAppID;
            bannerID = androidTestBannerID;
            interstitialID = androidTestInterstitialID;
        }

        RequestBanner();
    }

    private void RequestBanner()
    {
    }
    /// <summary>
    /// Uses the (sender, EventArgs) signature, so it can be attached as an event handler; it only
    /// records that the banner is loaded.
    /// </summary>
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("Ad Loaded");
        print("Ad Loaded");

        bannerLoaded = true;
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        Debug.Log("Ad Opened");
        print("Ad Opened");
    }

    #region Interstitial

    private void RequestInterstitial()
    {
    }

    public void HandleOnInterAdLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("Ad Loaded");

        interstitialLoaded = true;
    }

    public void HandleOnInterAdOpened(object sender, System.EventArgs args)
    {
        Debug.Log("Ad Opened");
    }

    #endregion

    #region Public

    public void ShowBanner()
    {
        if (!bannerRequested)
        {
            RequestBanner();
            bannerRequested = true;
        }
    }

    public void HideBanner()
    {
        if (bannerRequested)
        {
            bannerRequested = false;
        }
    }

    public void ShowInterstitial()
    {
        interstitialCounter++;
        // With a frequency of 3 the count goes 1, 2, 3, 4, and only the fourth call requests and
        // resets, so one call in every four requests.
        if (interstitialCounter > interstitialFrequency)
        {
            RequestInterstitial();
            interstitialCounter = 0;
        }
    }
    #endregion

    /// <summary>
    /// Waits one second, then polls every half second until interstitialLoaded is set, then clears
    /// both flags so another wait can start.
    /// </summary>
    IEnumerator ShowInterstitialCoroutine()
    {
        yield return new WaitForSeconds(1);

        while (!interstitialLoaded)
        {
            yield return new WaitForSeconds(0.5f);
        }

        coroutineStarted = false;
        interstitialLoaded = false;
        yield return null;
    }
}
