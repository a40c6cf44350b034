using UnityEngine;

/// <summary>
/// Winning a round: Scavenger's DNA target and the win's end screen.
/// </summary>
public class GameModeManager : MonoBehaviour
{
    public static GameModeManager Link;

    // The round's DNA that wins a Scavenger round.
    public int ScavengerNeedDNA = 100;

    void Awake()
    {
        Link = this;
    }

    public int ActualNeedMoneyForWinScavengerMode()
    {
        return ScavengerNeedDNA;
    }

    /// <summary>
    /// Ends the round as a win: the end screen shows the message with no ad offer, and the round's
    /// DNA is added to the player's total twice over.
    /// </summary>
    public void OnPlayerWin(string message)
    {
        if (GameManager.Link.GetGameStatus() == GameManager.eGameStatus.EndGame)
        {
            return;
        }
        GameMode.eGameMode mode = GameMode.Link.GetGameMode();
        int dna = PlayerPrefs.GetInt("Data_GotDNAperRound") * 2;
        GI_Menu menu = GI_Menu.Link;

        menu.ScavengerRecoverMenu.Hide();
        menu.EndGameMenu.Show();
        foreach (AdsButton button in menu.EndGameMenu.AdsButtons)
        {
            button.HideButton();
        }
        menu.UI.EndGamePanel.txtDeathText.text = message;
        menu.UI.showEndRoundGotDNA(dna);

        menu.UI._player.PlayerData.AddPlayerDNA(dna);
        PlayerPrefs.DeleteKey("Data_GotDNAperRound");
        GameInterfaceDelegates.OnDNAUpdated.Invoke();

        Debug.Log("[GameModeManager] " + message);
        DelegatesManager.OnPlayerWinInGameMode(mode);
    }
}
