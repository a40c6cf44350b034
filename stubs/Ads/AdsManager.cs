// Stand-in for the ad service (AdsManager): no ads are shown here; a rewarded video counts as watched at once.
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

    public void EnabledAds(AdType type)
    {
        Debug.Log("[Ads] " + type + " ads enabled");
    }

    // No ads are shown here, so turning them off is only written to the log.
    public void DisableAds(AdType type, PeriodType period, System.TimeSpan time)
    {
        Debug.Log("[Ads] " + type + " ads disabled for the " + period);
    }

    public void ShowRewardedVideo(System.Action onRewarded)
    {
        Debug.Log("[Ads] rewarded video watched");
        onRewarded();
    }
}
