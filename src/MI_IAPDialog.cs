using UnityEngine;
using TMPro;

/// <summary>
/// Confirmation for a skin set the player partly owns; OK buys the set PurchaseID.
/// </summary>
public class MI_IAPDialog : MonoBehaviour
{
    public TextMeshProUGUI txtMessage;
    public GameObject butOK;
    public GameObject butCancel;

    public int PurchaseID;

    public void Show(string text, int type, bool showOK, bool showCancel)
    {
        txtMessage.text = text;
        butOK.SetActive(showOK);
        butCancel.SetActive(showCancel);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ClickOnOK()
    {
        Hide();
        // As MI_SubMenuInAppPurchase.BuySkinSet does when no part is owned.
        MI_SubMenuInAppPurchase menu = MI_Menu.Link.Store.subInAppPurchases;
        menu.IAPManager.BuyProductID(IAP.InAppManager.pSkinSet[PurchaseID, 0]);
        menu.gameObject.SetActive(false);
        MI_Menu.Link.Store.HideAllSubMenu();
    }

    public void ClickOnCancel()
    {
        Hide();
    }
}
