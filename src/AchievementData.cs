/*
 * Loads every achievement's saved steps and received levels from PlayerPrefs when built, then
 * advances them as AchievementsManager reports game events. AddProgress counts steps, marks each
 * level whose target in AchievementsManager.Link.Achievements is met, saves, and only then raises
 * OnPlayerReceivedAchievement for each new level. Both lists are indexed by the enum's integer
 * value, so the enum and the manager's list must stay in the same order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's achievements: one AchievementStatus per Achievement.eType (entry i is type i), kept
/// in PlayerPrefs ("Achievement_[Name]_Steps" and "Achievement_[Name]_Received").
/// </summary>
public class AchievementData
{
    public List<AchievementStatus> Achievement = new List<AchievementStatus>();

    public AchievementData()
    {
        // global:: reaches the Achievement type, since the plain name inside this class means the
        // list field.
        for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<global::Achievement.eType>(); i++)
        {
            AchievementStatus status = new AchievementStatus();
            status.Name = (global::Achievement.eType)i;
            // -1 marks an achievement never counted; AddProgress lifts it to 0 before adding.
            status.CompletedSteps = PlayerPrefs.GetInt(PrefsName(status.Name) + "_Steps", -1);
            string received = PlayerPrefs.GetString(PrefsName(status.Name) + "_Received");
            // An empty string is a never-saved list and is not parsed.
            if (received.Length > 0)
            {
                status.IsReceived.AddRange(Helper.ReadDataFromStringToInt(received));
            }
            Achievement.Add(status);
        }
    }

    private void Save(AchievementStatus status)
    {
        PlayerPrefs.SetInt(PrefsName(status.Name) + "_Steps", status.CompletedSteps);
        PlayerPrefs.SetString(PrefsName(status.Name) + "_Received", string.Join(Helper.separator.ToString(), status.IsReceived));
    }

    public AchievementStatus GetAchievementStatus(global::Achievement.eType achiev)
    {
        return Achievement[(int)achiev];
    }

    /// <summary>
    /// The level the player works toward now; the last level once every level is reached.
    /// </summary>
    public int GetNextAchievementLevel(global::Achievement.eType achiev)
    {
        int level = GetAchievementStatus(achiev).IsReceived.Count;
        int maxLevel = AchievementsManager.Link.Achievements[(int)achiev].GetMaxLevel();
        // Example with 3 levels: 1 received gives 1; 3 received gives 2.
        return level < maxLevel ? level : maxLevel - 1;
    }

    /// <summary>
    /// Counts progress; each level whose value is reached is marked received and announced.
    /// </summary>
    public void AddProgress(global::Achievement.eType achiev, int value)
    {
        global::Achievement info = AchievementsManager.Link.Achievements[(int)achiev];
        AchievementStatus status = GetAchievementStatus(achiev);
        // Once every level is received, further progress is dropped and nothing is saved.
        if (status.IsReceived.Count >= info.GetMaxLevel())
        {
            return;
        }
        if (status.CompletedSteps < 0)
        {
            status.CompletedSteps = 0;
        }
        status.CompletedSteps += value;

        List<int> reached = new List<int>();
        // Several levels can be reached at once: with targets {10, 50, 100}, 8 steps plus 45 gives
        // 53, so levels 0 and 1 are marked and the loop stops at 100.
        while (status.IsReceived.Count < info.GetMaxLevel() && status.CompletedSteps >= info.LevelValue[status.IsReceived.Count])
        {
            reached.Add(status.IsReceived.Count);
            status.IsReceived.Add((int)AchievementStatus.ReceivedStatus.Received);
        }
        // Saved before the events fire, so handlers see the stored state.
        Save(status);

        foreach (int level in reached)
        {
            DelegatesManager.OnPlayerReceivedAchievement(achiev, level);
        }
    }

    public void SetReceivedStatus(global::Achievement.eType achiev, AchievementStatus.ReceivedStatus rstatus, int level)
    {
        AchievementStatus status = GetAchievementStatus(achiev);
        status.SetReceivedStatus(rstatus, level);
        Save(status);
    }

    private string PrefsName(global::Achievement.eType achiev)
    {
        // The enum's member name follows the prefix, e.g. Achievement_Fan.
        return "Achievement_" + achiev;
    }
}
