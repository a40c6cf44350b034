/*
 * Panel that sets the game status to Recover when shown, deactivates itself when hidden, and lets
 * callers replace its body text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GI_MenuRecoverScavenger : MonoBehaviour, IMenu
{
    public Text txtBodyText;

    public void Show()
    {
        gameObject.SetActive(true);
        GameManager.Link.SetGameStatus(GameManager.eGameStatus.Recover);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetText(string text)
    {
        txtBodyText.text = text;
    }
}
