using UnityEngine;

/// <summary>
/// The player's quest. While a quest is active the end screen offers Recover in every mode.
/// </summary>
public class PlayerQuest : MonoBehaviour
{
    public static PlayerQuest Link;

    // No quest is started in this version of the game.
    internal bool QuestActive = false;

    void Awake()
    {
        Link = this;
    }

    public bool IsQuestActive()
    {
        return QuestActive;
    }
}
