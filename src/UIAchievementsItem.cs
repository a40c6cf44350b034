using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the achievements list; its award button takes the rewards received and not yet
/// taken, one loot box for each.
/// </summary>
public class UIAchievementsItem : MonoBehaviour
{
    public Achievement.eType AchievType;

    public Text txtName;
    public Text txtDescription;
    public Text txtPickUp;

    public Image imgIcon;
    public Image imgBackIcon;
    public Image imgBackAchiev;
    public Image imgAward;
    public List<Image> imgProgressItems = new List<Image>();

    public void ClickOnAward()
    {
        Player player = MI_Menu.Link.player;
        AchievementStatus status = player.AchievementData.GetAchievementStatus(AchievType);
        bool isTaken = false;
        for (int i = 0; i < status.IsReceived.Count; i++)
        {
            if (status.IsReceived[i] != (int)AchievementStatus.ReceivedStatus.Received)
            {
                continue;
            }
            // Single-goal achievements keep their status at index 0 and award as the top level.
            int level = AchievementsManager.Link.Achievements[(int)AchievType].MaximumValue == 1 ? status.GetActualLevel() - 1 : i;
            player.LootboxData.Give(LootboxManager.Link.GetLootboxLevelForAchievement(level));
            player.AchievementData.SetReceivedStatus(AchievType, AchievementStatus.ReceivedStatus.ReceivedAndGrabbedBonus, i);
            isTaken = true;
        }
        if (isTaken)
        {
            DelegatesManager.OnLootboxIconPulsed();
            DelegatesManager.OnAchievementDataChanged(AchievType);
        }
    }
}
