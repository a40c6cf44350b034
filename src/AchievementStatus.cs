/*
 * Tracks progress on one achievement as a step count plus one int per level in IsReceived, holding
 * ReceivedStatus values. Lookups index AchievementsManager.Link.Achievements by (int)Name, so that
 * list must follow eType order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AchievementStatus
{
    public enum ReceivedStatus {
        NotReceived, Received, ReceivedAndGrabbedBonus
    }
    public Achievement.eType Name;
    public int CompletedSteps = -1;
    public List<int> IsReceived = new List<int>(); // Any 0 - not received, 1 - Received, 2 - Received And Earn DNA
    /// <summary>
    /// Returns true only when CompletedSteps is no longer -1 and the entry at achievLevel exists
    /// and is nonzero. A level past the end of the list reads as not received.
    /// </summary>
    public bool IsAlreadyReceived(Achievement.eType Achiev, int achievLevel)
    {
        if (CompletedSteps == -1)
        {
            return false;
        }
        if (IsReceived.Count < 1)
        {
            return false;
        }
        if (IsReceived.Count <= achievLevel)
        {
            return false;
        }
        if (IsReceived[achievLevel] > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// When the definition's MaximumValue is 1, level is ignored and entry 0 is read. The stored
    /// int is cast directly to the enum.
    /// </summary>
    public AchievementStatus.ReceivedStatus GetReceivedStatus(int level)
    {
        if (IsReceived.Count < 1)
        {
            return AchievementStatus.ReceivedStatus.NotReceived;
        }
        if (AchievementsManager.Link.Achievements[(int)Name].MaximumValue == 1)
        {
            return (AchievementStatus.ReceivedStatus)IsReceived[0];
        } else
        {
            if (IsReceived.Count <= level)
            {
                return AchievementStatus.ReceivedStatus.NotReceived;
            }
            return (AchievementStatus.ReceivedStatus)IsReceived[level];
        }
    }
    /// <summary>
    /// Does nothing for a level that has no entry, so IsReceived must be sized first.
    /// </summary>
    public void SetReceivedStatus(AchievementStatus.ReceivedStatus rstatus, int level) {
        if (IsReceived.Count <= level)
        {
            return;
        }
        IsReceived[level] = (int)rstatus;
    }
    /// <summary>
    /// Single-value achievements always report 5. All others report the length of IsReceived.
    /// </summary>
    public int GetActualLevel()
    {
        if (AchievementsManager.Link.Achievements[(int)Name].MaximumValue == 1)
        {
            return 5;
        }
        return IsReceived.Count;
    }
}
