using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The achievements screen's message box.
/// </summary>
public class MI_AchievementsInfoDialog : MonoBehaviour
{
    public Text txtInfo;
    public GameObject objButtonOK;
    public GameObject objButtonCancel;

    /// <summary>
    /// Type 0 is a plain message; the two flags show the OK and the Cancel button.
    /// </summary>
    public void Show(string text, int type, bool showOK, bool showCancel)
    {
        txtInfo.text = text;
        objButtonOK.SetActive(showOK);
        objButtonCancel.SetActive(showCancel);
        gameObject.SetActive(true);
    }

    // The OK button.
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
