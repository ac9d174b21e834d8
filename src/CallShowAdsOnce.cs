/*
 * Each time this object is enabled, it calls CallShowAds on the Service component attached to the
 * main camera.
 */
using UnityEngine;

public class CallShowAdsOnce : MonoBehaviour {

    private void OnEnable()
    {
       Camera.main.GetComponent<Service>().CallShowAds();
    }
}
