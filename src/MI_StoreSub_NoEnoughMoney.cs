using UnityEngine;
using TMPro;

/// <summary>
/// The "not enough money" sub-menu: watch a video (MI_StoreAds.ClickOnWatchVideo) or go to the
/// in-app purchases.
/// </summary>
public class MI_StoreSub_NoEnoughMoney : MonoBehaviour
{
    public TextMeshProUGUI txtWatchVideo;
    public TextMeshProUGUI txtPurchase;

    public void SetButtonWatchVideoText(string text)
    {
        txtWatchVideo.text = text;
    }

    public void SetButtonPurchaseText(string text)
    {
        txtPurchase.text = text;
    }

    public void ClickOnPurchase()
    {
        MI_Menu.Link.Store.OpenInAppPurchaseMenu((int)MI_MenuStore.eInAppPurchaseMenu.DNAOrLvlPoints);
    }
}
