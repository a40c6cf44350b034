/*
 * Keeps the in-game HUD in sync: the DNA counter, the mode timer, the ability button fill and the
 * end-of-round panel text. Awake subscribes to DNA, timer and monster-death events and caches the
 * Player found by tag, and OnDestroy unsubscribes. Update redraws the ability button every frame
 * from the used ability's elapsed time. GI_MenuEndGame calls showEndRoundGotDNA and reads _player
 * when it credits reward DNA.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

/// <summary>
/// These serializable groups let the inspector assign related HUD objects together.
/// </summary>
[System.Serializable]
public class UIGameModeTimer
{
    public GameObject panel;
    public Text text;
}

[System.Serializable]
public class UIEndGamePanel
{
    //Round stats
    public GameObject objGotDNACount;
    public Text txtGotDNACount;
    public Text txtDeathText;

    //Ads button
    public GameObject objRecoverButton;
    public GameObject objDoubleDNAButton;
    public GameObject objSaveDNAButton;
}

[System.Serializable]
public class UIAbilityButton
{
    public Image FrontImage;
    public Image BackImage;
}

public class GI_UIElements : MonoBehaviour 
{
    public UIGameModeTimer Timer;
    public UIEndGamePanel EndGamePanel;
    public UIAbilityButton AbilityButton;

    public Sprite[] sprAbilitySprites;
    public UIBuffs UIBuffs;

    public Text DNACount;

    /// <summary>
    /// Read by GI_MenuEndGame to add reward DNA to the player's data.
    /// </summary>
    internal Player _player;

    public CnControls.SimpleJoystick Joystick;

    public MI_RecomendationFacebook RecomFacebook;

    void Awake()
    {
        GameInterfaceDelegates.OnDNAUpdated += OnDNAUpdated;
        GameInterfaceDelegates.OnGameModeTimerUpdate += OnGameModeTimerUpdate;
        DelegatesManager.OnMonsterDeath += OnPlayerDeath;

        // Requires an object tagged Player in the scene; otherwise the lookup returns null and
        // GetComponent throws.
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    void Start()
    {
        OnDNAUpdated();
        // The selected ability's enum value indexes sprAbilitySprites, so the array must be
        // ordered to match that enum.
        AbilityButton.BackImage.sprite = sprAbilitySprites[(int)_player.Abilities.GetSelectedAbility()];
        AbilityButton.FrontImage.sprite = sprAbilitySprites[(int)_player.Abilities.GetSelectedAbility()];

        // The button starts full until Update recalculates the fill.
        SetAbilityButtonFill(1);
    }

    void OnEnable()
    {
        // Only Scavenger and Survive show the timer panel, and this is re-evaluated each time the
        // HUD is enabled.
        if ((GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger || GameMode.Link.GetGameMode() == GameMode.eGameMode.Survive))
        {
            Timer.panel.SetActive(true);
        }
        else
        {
            Timer.panel.SetActive(false);
        }
    }

    void SetAbilityButtonFill(float fill)
    {
        AbilityButton.FrontImage.fillAmount = fill;
    }

    void OnDestroy()
    {
        GameInterfaceDelegates.OnDNAUpdated -= OnDNAUpdated;
        GameInterfaceDelegates.OnGameModeTimerUpdate -= OnGameModeTimerUpdate;
        DelegatesManager.OnMonsterDeath -= OnPlayerDeath;
    }

    void Update()
    {
        // The fill has two phases based on UsedAbility.Time. Below the inactive time, a white fill
        // counts down: inactive time 10 and Time 4 give 1 - 0.4 = 0.6, drawn counterclockwise. At
        // or above it, a green fill shows (Time - inactive time) / action time: Time 12 with an
        // action time of 5 gives 0.4, drawn clockwise.
        if (_player.Abilities.UsedAbility.Time >= Abilities.AbilityInActiveTime[(int)_player.Abilities.UsedAbility.Type])
        {
            AbilityButton.FrontImage.fillClockwise = true;
            AbilityButton.FrontImage.color = new Color(15.0f / 255.0f, 195.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
            SetAbilityButtonFill((_player.Abilities.UsedAbility.Time - Abilities.AbilityInActiveTime[(int)_player.Abilities.UsedAbility.Type]) / Abilities.AbilityTimeOfAction[(int)_player.Abilities.UsedAbility.Type]);
        }
        else
        {
            AbilityButton.FrontImage.fillClockwise = false;
            AbilityButton.FrontImage.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
            SetAbilityButtonFill((1 - (_player.Abilities.UsedAbility.Time / Abilities.AbilityInActiveTime[(int)_player.Abilities.UsedAbility.Type])));
        }
    }

    void OnDNAUpdated()
    {
        if (_player == null)
        {
            return;
        }
        // Classic shows the stored total, Survive shows the round count, and Scavenger shows the
        // round count over its target. Other modes leave the text unchanged.
        if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Classic)
        {
            DNACount.text = string.Empty + _player.PlayerData.GetPlayerDNA();
        }
        else if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Survive)
        {
            // A missing key reads as 0.
            DNACount.text = string.Empty + PlayerPrefs.GetInt("Data_GotDNAperRound");
        }
        else if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger)
        {
            DNACount.text = string.Empty + PlayerPrefs.GetInt("Data_GotDNAperRound") + "/" + GameModeManager.Link.ActualNeedMoneyForWinScavengerMode();
        }
    }

    void OnGameModeTimerUpdate(int time)
    {
        if (GameMode.Link.GetGameMode() != GameMode.eGameMode.Survive && GameMode.Link.GetGameMode() != GameMode.eGameMode.Scavenger)
        {
            return;
        }

        // Under 5 seconds the text turns red (0.81, 0, 0); otherwise it is black.
        if (time < 5)
        {
            Timer.text.color = new Color(0.81f, 0.0f / 255.0f,0.0f / 255.0f, 255.0f / 255.0f);
        }
        else
        {
            Timer.text.color = new Color(0.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
        }

        Timer.text.text = string.Empty + time;
    }

    public void showEndRoundGotDNA(int count)
    {
        // Shown as "+" followed by the count, so 25 displays "+25".
        EndGamePanel.txtGotDNACount.text = "+" + count;
        EndGamePanel.objGotDNACount.SetActive(true);
    }

    public void OnPlayerDeath(Monster monster, IDamageReason killer)
    {
        // This is a reference comparison, so only the cached player updates the panel.
        if (monster != _player)
        {
            return;
        }

        // The death text comes from the killer's GetDamageReason, and the DNA line stays hidden
        // until showEndRoundGotDNA shows it again.
        EndGamePanel.txtDeathText.text = killer.GetDamageReason();
        EndGamePanel.objGotDNACount.SetActive(false);
    }
}
