using UnityEngine;

/// <summary>
/// The round: its status, time, the Survive/Scavenger timer, a new game and the player's recovery.
/// The first round starts on the first frame, after every object's Start (the traps need theirs
/// before Spawn).
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Link;

    public enum eGameStatus
    {
        Game,
        EndGame,
        Recover
    }

    // Seconds since the round started; it stops while the end screen shows.
    public float SessionTime;

    private eGameStatus _status = eGameStatus.Game;
    private bool _started;
    private float _recoverTimer;
    private Player _player;
    private Enemy[] _bots;

    void Awake()
    {
        Link = this;
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        GameObject[] bots = GameObject.FindGameObjectsWithTag("Enemy");
        _bots = new Enemy[bots.Length];
        for (int i = 0; i < bots.Length; i++)
        {
            _bots[i] = bots[i].GetComponent<Enemy>();
        }
        DelegatesManager.OnMonsterDeath += OnMonsterDeath;
    }

    void OnDestroy()
    {
        DelegatesManager.OnMonsterDeath -= OnMonsterDeath;
    }

    void Update()
    {
        if (!_started)
        {
            StartNewGame();
            return;
        }
        if (_status == eGameStatus.EndGame)
        {
            return;
        }

        SessionTime += Time.deltaTime;

        if (_status == eGameStatus.Recover)
        {
            _recoverTimer -= Time.deltaTime;
            if (_recoverTimer <= 0)
            {
                RecoverGame();
            }
            else
            {
                ShowRecoverText();
            }
        }

        GameMode.eGameMode mode = GameMode.Link.GetGameMode();
        if (mode == GameMode.eGameMode.Classic)
        {
            return;
        }
        GameInterfaceDelegates.OnGameModeTimerUpdate(SecondsLeft(mode));
        if (SessionTime >= Duration(mode))
        {
            EndRoundOnTime(mode);
        }
    }

    public eGameStatus GetGameStatus()
    {
        return _status;
    }

    public void SetGameStatus(eGameStatus status)
    {
        _status = status;
    }

    /// <summary>
    /// A fresh round: counters reset, the player alive in the centre, traps and bots placed.
    /// </summary>
    public void StartNewGame()
    {
        _started = true;
        _status = eGameStatus.Game;
        SessionTime = 0;
        PlayerPrefs.DeleteKey("Data_GotDNAperRound");

        GI_Menu.Link.ScavengerRecoverMenu.Hide();
        FoodManager.Link.ClearFood();
        PlacePlayer();
        // Traps keep away from the player, bots keep away from the player and the traps.
        TrapsManager.Link.SpawnTraps();
        foreach (Enemy bot in _bots)
        {
            bot.Respawn();
        }

        GameInterfaceDelegates.OnDNAUpdated.Invoke();
        if (GameMode.Link.GetGameMode() != GameMode.eGameMode.Classic)
        {
            GameInterfaceDelegates.OnGameModeTimerUpdate(SecondsLeft(GameMode.Link.GetGameMode()));
        }
        if (DelegatesManager.OnNewGameStarted != null)
        {
            DelegatesManager.OnNewGameStarted();
        }
    }

    /// <summary>
    /// The dead player lives again at full health in the centre and the round goes on.
    /// </summary>
    public void RecoverGame()
    {
        _status = eGameStatus.Game;
        GI_Menu.Link.ScavengerRecoverMenu.Hide();
        GI_Menu.Link.EndGameMenu.Hide();
        PlacePlayer();
    }

    void PlacePlayer()
    {
        _player.transform.position = new Vector3(0, _player.transform.position.y, 0);
        _player.Recover();
    }

    /// <summary>
    /// In Scavenger a player who dies with enough time left waits ScavengerRecoverTime on the
    /// recovery screen and comes back; a later death goes to the end screen (GI_MenuEndGame).
    /// </summary>
    void OnMonsterDeath(Monster monster, IDamageReason killer)
    {
        if (!(monster is Player) || _status != eGameStatus.Game || GameMode.Link.GetGameMode() != GameMode.eGameMode.Scavenger)
        {
            return;
        }
        if (SessionTime + GameConstants.ScavengerRecoverTime >= GameConstants.DurationScavengerMode)
        {
            return;
        }
        _recoverTimer = GameConstants.ScavengerRecoverTime;
        GI_Menu.Link.ScavengerRecoverMenu.Show();
        ShowRecoverText();
    }

    void ShowRecoverText()
    {
        GI_Menu.Link.ScavengerRecoverMenu.SetText("You will be back in " + (int)System.Math.Ceiling(_recoverTimer) + " sec");
    }

    /// <summary>
    /// Survive is won by lasting the whole round; in Scavenger the time ran out before the target,
    /// which ends the round like a death.
    /// </summary>
    void EndRoundOnTime(GameMode.eGameMode mode)
    {
        if (mode == GameMode.eGameMode.Survive)
        {
            GameModeManager.Link.OnPlayerWin("You survived! You get " + PlayerPrefs.GetInt("Data_GotDNAperRound") * 2 + " DNA");
        }
        else
        {
            DelegatesManager.OnMonsterDeath(_player, new TextDamageReason("Time is over!", "Time"));
        }
        _status = eGameStatus.EndGame;
    }

    float Duration(GameMode.eGameMode mode)
    {
        return mode == GameMode.eGameMode.Survive ? GameConstants.DurationSurviveMode : GameConstants.DurationScavengerMode;
    }

    int SecondsLeft(GameMode.eGameMode mode)
    {
        int left = (int)System.Math.Ceiling(Duration(mode) - SessionTime);
        return left < 0 ? 0 : left;
    }
}
