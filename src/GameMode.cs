using UnityEngine;

/// <summary>
/// The game mode chosen in the menu. The object is kept across scene loads, so the Game scene
/// reads the mode the Menu scene set; a second copy destroys itself.
/// </summary>
public class GameMode : MonoBehaviour
{
    public static GameMode Link;

    public enum eGameMode
    {
        Classic,
        Survive,
        Scavenger
    }

    private eGameMode _gameMode = eGameMode.Classic;

    void Awake()
    {
        if (Link)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Link = this;
        DontDestroyOnLoad(gameObject);
    }

    public eGameMode GetGameMode()
    {
        return _gameMode;
    }

    public void SetGameMode(eGameMode mode)
    {
        _gameMode = mode;
    }
}
