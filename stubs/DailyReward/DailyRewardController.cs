// Stand-in for the daily reward package's DailyRewardController: the next reward time (UTC, Unix seconds) is kept in PlayerPrefs.
using UnityEngine;

public class DailyRewardController : MonoBehaviour
{
    const string NextRewardTimeKey = "DailyReward_NextRewardTime";
    const int RewardPeriodHours = 24;

    public static DailyRewardController Instance;

    public System.TimeSpan TimeUntilReward
    {
        get
        {
            System.TimeSpan left = NextRewardTime() - System.DateTime.UtcNow;
            return left > System.TimeSpan.Zero ? left : System.TimeSpan.Zero;
        }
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

    // True once the next reward time has passed; with none kept the reward is due now.
    public bool CanRewardNow()
    {
        return TimeUntilReward <= System.TimeSpan.Zero;
    }

    public void ResetNextRewardTime()
    {
        long next = System.DateTimeOffset.UtcNow.AddHours(RewardPeriodHours).ToUnixTimeSeconds();
        PlayerPrefs.SetString(NextRewardTimeKey, next.ToString());
    }

    System.DateTime NextRewardTime()
    {
        return System.DateTimeOffset.FromUnixTimeSeconds(long.Parse(PlayerPrefs.GetString(NextRewardTimeKey, "0"))).UtcDateTime;
    }
}
