/*
 * Runs the end-of-round menu: it listens for monster deaths and new-game events, shows itself when
 * the player dies, and picks at most one rewarded-ad button from the game mode and quest state.
 * Update advances each visible button's countdown and hides the button when the time runs out.
 * Clicking a button plays a rewarded video through AdsManager, or grants the reward directly in
 * the editor. The reward callbacks either recover the game or credit the round's DNA stored under
 * a PlayerPrefs key, then delete that key.
 */
using UnityEngine;
using UnityEngine.UI;

public class GI_MenuEndGame : MonoBehaviour, IMenu
{
    /// <summary>
    /// Values index AdsButtons, so the inspector array must hold the buttons in this order and have
    /// at least three entries.
    /// </summary>
    private enum eAdsButton
    {
        Recover = 0,
        DoubleDNA = 1,
        SaveDNA= 2
    }

    /// <summary>
    /// Update drives each entry's timeToHide countdown and label, while HideAllAdsButtons and the
    /// reward callbacks hide them.
    /// </summary>
    public AdsButton[] AdsButtons;

    private void Awake()
    {
        // The subscriptions are removed only in OnDestroy, so they stay active while the menu is
        // hidden and a later death can reopen it.
        DelegatesManager.OnMonsterDeath += OnMonsterDeath;
        DelegatesManager.OnNewGameStarted += OnNewGameStarted;
    }

    private void OnDestroy()
    {
        DelegatesManager.OnMonsterDeath -= OnMonsterDeath;
        DelegatesManager.OnNewGameStarted -= OnNewGameStarted;
    }

    public void Show()
    {
        Debug.Log("2020---GI_MenuEndGame--Show----------1");
        gameObject.SetActive(true);
        // Showing the menu also switches the global game status to EndGame.
        GameManager.Link.SetGameStatus(GameManager.eGameStatus.EndGame);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnClickNewGame()
    {
        Debug.Log("2020---GI_MenuEndGame--OnClickNewGame----------1");
        GameManager.Link.StartNewGame();
    }

    public void OnClickBackToMenu()
    {
        Debug.Log("2020---GI_MenuEndGame--OnClickBackToMenu----------1");
        // On Android this calls a Java method by name on the current Unity activity before
        // returning to the menu, and the using blocks dispose the JNI references.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject unityActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    unityActivity.Call<string>("showChap", 0);
                }
            }
        }
        GI_Menu.Link.BackToMenu();
    }

    private void OnNewGameStarted()
    {
        Hide();
    }

    private void OnMonsterDeath(Monster monster, IDamageReason killer)
    {
        Debug.Log("2020---GI_MenuEndGame--OnMonsterDeath");
        
        // This check runs for any monster's death: in Scavenger mode it returns early while
        // SessionTime plus ScavengerRecoverTime is below the mode duration. For example, with a
        // duration of 120 and a recover time of 10, a death at 100 s returns early and one at 115
        // s falls through.
        if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger && GameManager.Link.SessionTime + GameConstants.ScavengerRecoverTime < GameConstants.DurationScavengerMode)
        {
            return;
        }
        
        // Only the player's death opens the menu; other monsters that pass the check above change
        // nothing.
        if (monster is Player)
        {
            Debug.Log("2020---GI_MenuEndGame--OnMonsterDeath----------1");
            Show();

            // Closes the Scavenger recover menu in case it is open.
            GI_Menu.Link.ScavengerRecoverMenu.Hide();

            // All buttons are hidden first, so at most one of the branches below leaves a button
            // visible.
            HideAllAdsButtons();
            // No ad button appears in the editor or when AdsManager has no instance.
            if (!Application.isEditor && AdsManager.Instance != null)
            {
                Debug.Log("2020---GI_MenuEndGame--OnMonsterDeath----------2");
                // Recover takes priority when a quest is active or a Survive round ends with more
                // than one second of the mode's duration left. Otherwise the mode picks SaveDNA
                // for Scavenger or DoubleDNA for Classic, and other modes get no button.
                if (PlayerQuest.Link.IsQuestActive() || (GameMode.Link.GetGameMode() == GameMode.eGameMode.Survive && GameManager.Link.SessionTime + 1 < GameConstants.DurationSurviveMode))
                {
                    Debug.Log("2020---GI_MenuEndGame--OnMonsterDeath----------3");
                    AdsButtons[(int)eAdsButton.Recover].ShowButton(GameConstants.TimeToHideEndRoundAdsButton);
                }
                else if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger)
                {
                    Debug.Log("2020---GI_MenuEndGame--OnMonsterDeath----------4");
                    AdsButtons[(int)eAdsButton.SaveDNA].ShowButton(GameConstants.TimeToHideEndRoundAdsButton);
                }
                else if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Classic)
                {
                    Debug.Log("2020---GI_MenuEndGame--OnMonsterDeath----------5");
                    AdsButtons[(int)eAdsButton.DoubleDNA].ShowButton(GameConstants.TimeToHideEndRoundAdsButton);
                }
            }
            Debug.Log("2020---GI_MenuEndGame--OnMonsterDeath----------6");
            // Every player death that gets past the Scavenger check reaches the end-game ad call
            // and counter increment, whichever button was chosen.
            ShowEndGameAds();
        }
    }

    public void ClickOnButtonRewardContinueGame()
    {
        Debug.Log("2020---GI_MenuEndGame--ClickOnButtonRewardContinueGame----------1");
        // In the editor the reward is granted at once without a video; elsewhere it is passed as
        // the completion callback to ShowRewardedVideo.
        if (Application.isEditor)
        {
            adsRewardContinueGame();
            return;
        }
        AdsManager.Instance.ShowRewardedVideo(adsRewardContinueGame);
    }

    public void ClickOnButtonRewardDoubleDNA()
    {
        Debug.Log("2020---GI_MenuEndGame--ClickOnButtonRewardDoubleDNA----------1");
        if (Application.isEditor)
        {
            adsRewardDoubleDNA();
            return;
        }
        AdsManager.Instance.ShowRewardedVideo(adsRewardDoubleDNA);
    }

    public void ClickOnButtonRewardSaveDNA()
    {
        Debug.Log("2020---GI_MenuEndGame--ClickOnButtonRewardSaveDNA----------1");
        // Does nothing outside Scavenger mode.
        if (GameMode.Link.GetGameMode()!= GameMode.eGameMode.Scavenger)
        {
            return;
        }
        if (Application.isEditor)
        {
            adsRewardSaveDNA();
            return;
        }
        AdsManager.Instance.ShowRewardedVideo(adsRewardSaveDNA);
    }

    public void adsRewardDoubleDNA()
    {
        Debug.Log("2020---GI_MenuEndGame--adsRewardDoubleDNA----------1");
        // GetInt returns 0 for a missing key, so a call after the key was deleted still passes
        // this check. It then shows "+0", hides the button and adds 0.
        if (PlayerPrefs.GetInt("Data_GotDNAperRound") < 0)
        {
            return;
        }
        GI_Menu.Link.UI.showEndRoundGotDNA(PlayerPrefs.GetInt("Data_GotDNAperRound"));
        AdsButtons[(int)eAdsButton.DoubleDNA].HideButton();
        GI_Menu.Link.UI._player.PlayerData.AddPlayerDNA(PlayerPrefs.GetInt("Data_GotDNAperRound"));
        // Deleting the key keeps the same round's DNA from being credited twice.
        PlayerPrefs.DeleteKey("Data_GotDNAperRound");
    }

    public void adsRewardSaveDNA()
    {
        Debug.Log("2020---GI_MenuEndGame--adsRewardSaveDNA----------1");
        // Same flow as adsRewardDoubleDNA, differing only in which button it hides.
        if (PlayerPrefs.GetInt("Data_GotDNAperRound") < 0)
        {
            return;
        }
        GI_Menu.Link.UI.showEndRoundGotDNA(PlayerPrefs.GetInt("Data_GotDNAperRound"));
        AdsButtons[(int)eAdsButton.SaveDNA].HideButton();
        GI_Menu.Link.UI._player.PlayerData.AddPlayerDNA(PlayerPrefs.GetInt("Data_GotDNAperRound"));
        PlayerPrefs.DeleteKey("Data_GotDNAperRound");
    }

    public void adsRewardContinueGame()
    {
        Debug.Log("2020---GI_MenuEndGame--adsRewardContinueGame----------1");
        AdsButtons[(int)eAdsButton.Recover].HideButton();
        // The game is recovered before listeners are notified through OnPlayerRecovered.
        GameManager.Link.RecoverGame();
        DelegatesManager.OnPlayerRecovered.Invoke();
    }

    void Update()
    {
        for (int i = 0; i < AdsButtons.Length; i++)
        {
            // The label shows whole seconds truncated toward zero: with timeToHide at 4.7 it reads
            // "4 sec left", then the frame time is subtracted. Once the value reaches 0 or below,
            // the button is hidden.
            if (AdsButtons[i].IsActiveButton())
            {
                if (AdsButtons[i].timeToHide > 0)
                {
                    AdsButtons[i].text.text = string.Empty + (int)AdsButtons[i].timeToHide + " sec left";
                    AdsButtons[i].timeToHide -= Time.deltaTime;
                }
                else
                {
                    AdsButtons[i].HideButton();
                }
            }
        }
    }

    private void HideAllAdsButtons()
    {
        Debug.Log("2020---GI_MenuEndGame--HideAllAdsButtons----------1");
        foreach (AdsButton it in AdsButtons)
        {
            it.HideButton();
        }
    }

    public void ShowEndGameAds()
    {
        Debug.Log("2020---GI_MenuEndGame--ShowEndGameAds----------1");
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject unityActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    unityActivity.Call<string>("fullVideofall", 0);
                }
            }
        }
        // A missing key reads as 0, so the first call stores 1.
        PlayerPrefs.SetInt("Data_AdsShowCount", PlayerPrefs.GetInt("Data_AdsShowCount") + 1);
    }
}
