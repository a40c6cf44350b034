using UnityEngine;

/// <summary>
/// The player's quest. While a quest is active the end screen offers Recover in every mode.
/// </summary>
public class PlayerQuest : MonoBehaviour
{
    public static PlayerQuest Link;

    void Awake()
    {
        Link = this;
    }

    // Nothing in the game starts a quest, so none is ever active.
    public bool IsQuestActive()
    {
        return false;
    }
}
