using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An end-of-round ad offer. It shows for a number of seconds; GI_MenuEndGame counts timeToHide
/// down, writes it into text and hides the button at zero.
/// </summary>
public class AdsButton : MonoBehaviour
{
    public Text text;
    public float timeToHide;

    public void ShowButton(float time)
    {
        timeToHide = time;
        gameObject.SetActive(true);
    }

    public void HideButton()
    {
        timeToHide = 0;
        gameObject.SetActive(false);
    }

    public bool IsActiveButton()
    {
        return gameObject.activeSelf;
    }
}
