using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Game scene's interface: HUD, end screen and Scavenger's recovery screen.
/// </summary>
public class GI_Menu : MonoBehaviour
{
    public static GI_Menu Link;

    public GI_UIElements UI;
    public GI_MenuRecoverScavenger ScavengerRecoverMenu;
    public GI_MenuEndGame EndGameMenu;

    void Awake()
    {
        Link = this;
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
