using UnityEngine;

/// <summary>
/// Offer wall panel, opened by the main menu every fifth showing.
/// </summary>
public class MI_MenuOfferWall : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
