using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Build;

// The store screen of the Menu scene: drums per tab, dialogs, sub-menus, in-app purchases, the offer wall.
public static class StoreScreen
{
    public static MI_MenuStore Build(Transform ui, IAP.InAppManager iap)
    {
        var store = Add<MI_MenuStore>("Store", ui);
        Transform s = store.transform;
        store.PlayerStoreCamera = new[] { Obj("StorePlayerCamera") };
        store.parentForPlayer = Obj("StorePlayerPlace").transform;
        store.UI = Add<MI_StoreUI>("StoreUI", s);
        store.Dialog = Off(Obj("StoreDialog", s)).AddComponent<MI_StoreInfoDialog>();
        store.StoreAds = Add<MI_StoreAds>("StoreAds", s);

        // Sub-menus in eSubMenu order: NoEnoughMoney, InAppPurchase, CurrencyExchange.
        var noMoney = Off(Obj("NoEnoughMoney", s));
        noMoney.AddComponent<MI_StoreSub_NoEnoughMoney>();
        Add<TextMeshProUGUI>("NoEnoughMoneyCost", noMoney.transform, "TextCost");
        var purchases = Off(Obj("InAppPurchase", s)).AddComponent<MI_SubMenuInAppPurchase>();
        store.subPurchaseMenu = purchases;
        store.subInAppPurchases = purchases;
        purchases.IAPManager = iap;
        purchases.Dialog = Off(Obj("IAPDialog", purchases.transform)).AddComponent<MI_IAPDialog>();
        purchases.objTabs = new[] { Obj("IAPTabLootboxes", purchases.transform), Obj("IAPTabCurrency", purchases.transform),
            Obj("IAPTabSkinSets", purchases.transform), Obj("IAPTabStarterPack", purchases.transform) };
        purchases.IAPSetsSettings = new MI_SubMenuInAppPurchase.IAPSets[3];
        for (int i = 0; i < 3; i++)
        {
            Transform tab = purchases.objTabs[2].transform;
            purchases.IAPSetsSettings[i] = new MI_SubMenuInAppPurchase.IAPSets
            {
                Identifier = new ActiveMonsterSkinElement(MonsterSkin.eSkinCategory.Organic, MonsterSkin.eSkinType.Type1, i < 2 ? i + 1 : 2),
                ImpactParams = new[] { Text("Set" + i + "Health", tab), Text("Set" + i + "Damage", tab), Text("Set" + i + "Speed", tab) },
            };
        }
        purchases.IAPStarterPackSettings = new[] { new MI_SubMenuInAppPurchase.IAPStarterPack
        {
            Skin = new ActiveMonsterSkinElement(MonsterSkin.eSkinCategory.Organic, MonsterSkin.eSkinType.Type1, 1),
            DNA = 5000, LVLPoints = 5, RareLootboxes = 2,
        } };
        var exchange = Off(Obj("CurrencyExchange", s));
        exchange.AddComponent<MI_StoreCurrencyExchange>();
        store.SubMenu.Add(noMoney);
        store.SubMenu.Add(purchases.gameObject);
        store.SubMenu.Add(exchange);

        // The skin tab's pages (fore limbs, body, hind limbs) with their dots and arrows.
        var pages = Obj("AllSkinPages", store.UI.transform);
        var snap = pages.AddComponent<HorizontalScrollSnap>();
        foreach (string p in new[] { "PageForeLimbs", "PageBody", "PageHindLimbs" }) Obj(p, pages.transform);
        snap.Content = pages.transform;
        snap.NextButton = Text("SkinPageNext", s, ">").gameObject;
        snap.PrevButton = Text("SkinPagePrev", s, "<").gameObject;
        var handler = pages.AddComponent<Menu.Store.AllSkinElementsHandler>();
        handler.Points = new[] { Image("SkinPageDot0", s), Image("SkinPageDot1", s), Image("SkinPageDot2", s) };
        handler.sprPoints = new[] { Spr("Dot"), Spr("DotActive") };
        snap.OnSelectionChangeEndEvent = page => handler.OnChangedTab();
        return store;
    }

    public static MI_MenuOfferWall OfferWall(Transform ui)
    {
        return Off(Obj("OfferWall", ui)).AddComponent<MI_MenuOfferWall>();
    }
}
