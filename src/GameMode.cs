using UnityEngine;

/// <summary>
/// The game mode chosen in the menu. The Menu scene holds a fresh copy each time it loads; the new
/// copy replaces the kept one (so the menu starts at Classic) and is kept for the Game scene.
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
            Destroy(Link.gameObject);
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
