// Stand-in for the ad service (AdsManager): no ads are shown here; a rewarded video counts as watched at once.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    public enum AdType
    {
        Banner,
        ALL
    }

    public enum PeriodType
    {
        Session
    }

    readonly HashSet<AdType> disabled = new HashSet<AdType>();

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public bool IsEnabled(AdType type)
    {
        return !disabled.Contains(type) && !disabled.Contains(AdType.ALL);
    }

    public void EnabledAds(AdType type)
    {
        if (type == AdType.ALL)
        {
            disabled.Clear();
        }
        disabled.Remove(type);
        Debug.Log("[Ads] " + type + " ads enabled");
    }

    // Only the session period exists here: the ads stay off until EnabledAds or the next start.
    public void DisableAds(AdType type, PeriodType period, System.TimeSpan time)
    {
        disabled.Add(type);
        Debug.Log("[Ads] " + type + " ads disabled for the " + period);
    }

    public void ShowRewardedVideo(System.Action onRewarded)
    {
        Debug.Log("[Ads] rewarded video watched");
        onRewarded();
    }
}
