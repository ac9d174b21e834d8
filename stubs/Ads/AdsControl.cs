// Stand-in for the ad services that the bank round calls: AdsControl (the ad manager, one per
// scene) and ShowAds (a component on the camera). Showing an ad only records the request.
using UnityEngine;

public class AdsControl : MonoBehaviour
{
    public static AdsControl Instance;
    /// <summary>The ads asked for since the engine was reset.</summary>
    public static int requests;

    void Awake()
    {
        Instance = this;
    }

    public void showAds()
    {
        requests++;
        Debug.Log("Ad requested");
    }
}

public class ShowAds : MonoBehaviour { }
