using UnityEngine;

/// <summary>
/// Rewarded videos of the store. The level-points video has a cooldown of
/// GameConstants.AdsRewardLimitTime minutes from the last one watched (Ads_LimitUnixTimeLVL).
/// </summary>
public class MI_StoreAds : MonoBehaviour
{
    // 0 = DNA, any other value = level points.
    public int rewardForAdsType;

    public int RewardDNA = 500;
    public int RewardLVLPoints = 1;

    /// <summary>
    /// The reward of a video in that currency, or -1 while its cooldown runs.
    /// </summary>
    public int GetCountRewardForAds(int currency)
    {
        if (currency == 0)
            return RewardDNA;

        if (PlayerPrefs.GetInt("Ads_LimitUnixTimeLVL") + GameConstants.AdsRewardLimitTime * 60 > TimeManager.GetUnixTime())
            return -1;

        return RewardLVLPoints;
    }

    public void ClickOnWatchVideo()
    {
        if (GetCountRewardForAds(rewardForAdsType) == -1)
            return;

        AdsManager.Instance.ShowRewardedVideo(OnRewardedVideo);
    }

    private void OnRewardedVideo()
    {
        Player player = MI_Menu.Link.Store.Player;
        int reward = GetCountRewardForAds(rewardForAdsType);
        if (rewardForAdsType == 0)
        {
            player.PlayerData.AddPlayerDNA(reward);
        }
        else
        {
            player.PlayerData.AddLVLPoints(reward);
            PlayerPrefs.SetInt("Ads_LimitUnixTimeLVL", TimeManager.GetUnixTime());
        }
        DelegatesManager.OnPlayerWatchedRewardedVideo();
        MI_Menu.Link.Store.HideAllSubMenu();
    }
}
