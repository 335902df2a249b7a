using UnityEngine;
using System.Collections;

/// <summary>
/// Ads of the free version: interstitials are shown through the interstitial network.
/// </summary>
public class Ads : MonoBehaviour
{
    public bool IsFreeVersion { get; internal set; } = true;

    public void RequestInterstitialAd()
    {
        HZInterstitialAd.show("default");
    }
}
