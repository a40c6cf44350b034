using UnityEngine;

/// <summary>
/// Asks before all loot boxes are opened at once.
/// </summary>
public class MI_LooboxInfoDialog : MonoBehaviour
{
    public void ShowDialog()
    {
        gameObject.SetActive(true);
    }

    public void ClickOnOK()
    {
        gameObject.SetActive(false);
        MI_Menu.Link.OpenLootbox.AutoOpenAllLootboxes();
    }

    // Brings back the box that was cleared while the dialog was shown.
    public void ClickOnCancel()
    {
        gameObject.SetActive(false);
        MI_Menu.Link.OpenLootbox.UpdateLootboxMesh();
    }
}
