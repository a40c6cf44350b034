/// <summary>
/// Confirmation for a skin set the player partly owns; OK buys the set PurchaseID.
/// </summary>
public class MI_IAPDialog : MI_StoreInfoDialog
{
    public int PurchaseID;

    public override void ClickOnOK()
    {
        Hide();
        // As MI_SubMenuInAppPurchase.BuySkinSet does when no part is owned.
        MI_SubMenuInAppPurchase menu = MI_Menu.Link.Store.subInAppPurchases;
        menu.IAPManager.BuyProductID(IAP.InAppManager.pSkinSet[PurchaseID, 0]);
        menu.gameObject.SetActive(false);
        MI_Menu.Link.Store.HideAllSubMenu();
    }
}
