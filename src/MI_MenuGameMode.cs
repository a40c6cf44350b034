/*
 * Runs the game-mode screen. ChooseGameMode records the selected mode, shows the loading panel and
 * arms a countdown, and Update loads the Game scene once it reaches zero. Show and Hide switch
 * between this interface and the player cameras.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MI_MenuGameMode : MonoBehaviour, IMenu
{
    public GameObject[] PlayerCameraGameMode;

    public GameObject GameModeInterface;
    public GameObject ChangeGameModeInterface;
    public GameObject LoadingInterface;
    /// <summary>
    /// Seconds until Update loads the Game scene. It starts at 999999, and ChooseGameMode sets 0.1
    /// in the editor or 1 to 2 otherwise.
    /// </summary>
    private float _timerToStartGame = 999999;

    #region Monobehaviour
    private void Start()
    {
    }

    private void Update()
    {
        if (_timerToStartGame > 0)
        {
            _timerToStartGame -= Time.deltaTime;
        }
        else
        {
            // Set to float.MaxValue so the scene load is requested once per countdown.
            _timerToStartGame = float.MaxValue;
            LoadNewGameLevel();
        }
    }
    #endregion

    public void LoadNewGameLevel()
    {
        SceneManager.LoadScene("Game");
    }

    public void Show()
    {
        GameModeInterface.SetActive(true);
        LoadingInterface.SetActive(false);
        foreach (var obj in PlayerCameraGameMode)
        {
            obj.SetActive(false);
        }
        MI_Menu.Link.Main.Hide();
    }

    public void Hide()
    {
        GameModeInterface.SetActive(false);
        LoadingInterface.SetActive(false);
        foreach (var obj in PlayerCameraGameMode)
        {
            obj.SetActive(true);
        }
    }

    public void ChooseGameMode(string gameMode)
    {
        Show();
        // Compares against the enum names; an unmatched string leaves the mode unchanged but still
        // starts loading.
        if (gameMode == GameMode.eGameMode.Classic.ToString())
        {
            GameMode.Link.SetGameMode(GameMode.eGameMode.Classic);
        }
        else if (gameMode == GameMode.eGameMode.Survive.ToString())
        {
            GameMode.Link.SetGameMode(GameMode.eGameMode.Survive);
        }
        else if (gameMode == GameMode.eGameMode.Scavenger.ToString())
        {
            GameMode.Link.SetGameMode(GameMode.eGameMode.Scavenger);
        }

        if (Application.isEditor)
        {
            _timerToStartGame = 0.1f;
        }
        else
        {
            // Random.Range with float arguments can return either end of the range.
            _timerToStartGame = UnityEngine.Random.Range(1f, 2f);
        }

        ChangeGameModeInterface.SetActive(false);
        LoadingInterface.SetActive(true);

        Analytics.Link.SelectGameMode(gameMode);
    }
}
