using UnityEngine;

/// <summary>
/// Stands in for the ad service's manager: it shows no ad and prints which ad unit was asked for.
/// Each scene holds one, so failed starts false at every level load.
/// </summary>
public class AdManagero : MonoBehaviour
{
    public static AdManagero instance;

    public bool failed;

    void Awake()
    {
        instance = this;
    }

    public void fullRewardAd(string unitId)
    {
        Debug.Log("Ad: full reward ad " + unitId);
    }

    public void InterstitialAd(string unitId)
    {
        Debug.Log("Ad: interstitial ad " + unitId);
    }
}
