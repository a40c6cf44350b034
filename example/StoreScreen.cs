/*
 * Creates the store screen of the Menu scene and returns its MI_MenuStore to MenuScene.Build.
 * Build makes the store's cameras, its UI through StoreUI, its dialogs through Dialog<T>, the
 * hidden sub-menus and the in-app purchase tabs, and wires the product buttons to the purchase
 * manager passed in. StoreUI builds one hidden panel per eDrumTab value, each holding drums made
 * by Drum, and splits the skin tab into three scrolling pages. OfferWall is built on its own and
 * handed to the menu by its caller.
 */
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
        store.UI = StoreUI(store);
        store.Dialog = Dialog<MI_StoreInfoDialog>("StoreDialog", s);
        store.StoreAds = Add<MI_StoreAds>("StoreAds", s);
        OnClick(Shared.Button("ButStoreBack", s, "<"), store.BackToMenu);
        // The Shop button opens the in-app purchase menu, passing 0.
        OnClick(Shared.Button("ButPurchases", s, "Shop"), store.OpenInAppPurchaseMenu, 0);

        // Sub-menus in eSubMenu order: NoEnoughMoney, InAppPurchase, CurrencyExchange.
        var noMoney = Off(Obj("NoEnoughMoney", s));
        var sub = noMoney.AddComponent<MI_StoreSub_NoEnoughMoney>();
        Add<TextMeshProUGUI>("NoEnoughMoneyCost", noMoney.transform, "TextCost");
        // The watch-video and purchase buttons have empty captions; their TextMeshPro texts are
        // added under them and kept on the sub-menu.
        sub.txtWatchVideo = Add<TextMeshProUGUI>("NoEnoughMoneyVideo", OnClick(Shared.Button("ButWatchVideo", noMoney.transform, ""), store.StoreAds.ClickOnWatchVideo).transform);
        sub.txtPurchase = Add<TextMeshProUGUI>("NoEnoughMoneyPurchase", OnClick(Shared.Button("ButPurchase", noMoney.transform, ""), sub.ClickOnPurchase).transform);
        OnClick(Shared.Button("NoEnoughMoneyClose", noMoney.transform, "X"), store.HideAllSubMenu);
        var purchases = Off(Obj("InAppPurchase", s)).AddComponent<MI_SubMenuInAppPurchase>();
        store.subPurchaseMenu = purchases;
        // The same component is stored in both subPurchaseMenu and subInAppPurchases.
        store.subInAppPurchases = purchases;
        purchases.IAPManager = iap;
        purchases.Dialog = Dialog<MI_IAPDialog>("IAPDialog", purchases.transform);
        OnClick(Shared.Button("IAPClose", purchases.transform, "X"), purchases.Hide);
        purchases.objTabs = new[] { Obj("IAPTabLootboxes", purchases.transform), Obj("IAPTabCurrency", purchases.transform),
            Obj("IAPTabSkinSets", purchases.transform), Obj("IAPTabStarterPack", purchases.transform) };
        // The tab buttons and the products' buttons; a skin set's button asks first when a part is owned.
        string[][] products = { new[] { "pur_rarelb_5", "pur_rarelb_25", "pur_differentlb_15", "pur_differentlb_75" },
            new[] { "pur_money_5000", "pur_money_25000", "pur_specmoney_5", "pur_specmoney_25", "pur_no_ads" },
            new[] { "pur_skinset1", "pur_skinset2", "pur_skinset3" }, new[] { "pur_starterpack1" } };
        // Row t of products belongs to tab t. The tab button's caption drops the first six
        // characters, the IAPTab prefix, so IAPTabLootboxes shows as Lootboxes.
        for (int t = 0; t < products.Length; t++)
        {
            OnClick(Shared.Button("ButIAPTab" + t, purchases.transform, purchases.objTabs[t].name.Substring(6)), purchases.ClickOnTab, t);
            for (int i = 0; i < products[t].Length; i++)
            {
                GameObject product = Text("Product_" + products[t][i], purchases.objTabs[t].transform, products[t][i]).gameObject;
                // Skin sets, in tab 2, pass their position to BuySkinSet. Every other product
                // passes its product id to BuyProductID.
                if (t == 2) OnClick(product, purchases.BuySkinSet, i);
                else OnClick(product, iap.BuyProductID, products[t][i]);
            }
        }
        // For the third argument, i < 2 ? i + 1 : 2 gives the three skin set entries the values 1,
        // 2 and 2. Their stat texts sit in the skin set tab.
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
        // There is a single starter pack: 5000 DNA, 5 level points and 2 rare loot boxes, with
        // element 1 of Organic Type1.
        purchases.IAPStarterPackSettings = new[] { new MI_SubMenuInAppPurchase.IAPStarterPack
        {
            Skin = new ActiveMonsterSkinElement(MonsterSkin.eSkinCategory.Organic, MonsterSkin.eSkinType.Type1, 1),
            DNA = 5000, LVLPoints = 5, RareLootboxes = 2,
        } };
        var exchange = Off(Obj("CurrencyExchange", s));
        exchange.AddComponent<MI_StoreCurrencyExchange>();
        // The purchase menu is not one of the sub-menus: its Show closes them all (HideAllSubMenu).
        store.SubMenu.Add(noMoney);
        // The InAppPurchase slot holds a separate hidden object, InAppPurchaseBack, so the
        // currency exchange stays third, where MenuScene reads it by the CurrencyExchange index.
        store.SubMenu.Add(Off(Obj("InAppPurchaseBack", s)));
        store.SubMenu.Add(exchange);

        return store;
    }

    // A hidden confirmation dialog: its message, and OK and Cancel buttons.
    static T Dialog<T>(string name, Transform parent) where T : MI_StoreInfoDialog
    {
        // The type parameter lets the IAP dialog reuse this layout; any type deriving from
        // MI_StoreInfoDialog gets the same message and buttons.
        var dialog = Off(Obj(name, parent)).AddComponent<T>();
        dialog.txtMessage = Add<TextMeshProUGUI>(name + "Text", dialog.transform);
        dialog.butOK = OnClick(Shared.Button(name + "OK", dialog.transform, "OK"), dialog.ClickOnOK).gameObject;
        dialog.butCancel = OnClick(Shared.Button(name + "Cancel", dialog.transform, "Cancel"), dialog.ClickOnCancel).gameObject;
        return dialog;
    }

    // The drum panels in eDrumTab order (all hidden until their tab is shown), the stat texts and the button.
    static MI_StoreUI StoreUI(MI_MenuStore store)
    {
        Transform s = store.transform;
        var ui = Add<MI_StoreUI>("StoreUI", s);
        Transform u = ui.transform;
        ui.sprActiveButton = Spr("TabActive");
        ui.sprActiveInButton = Spr("TabInactive");
        // sprActiveInButton holds TabInactive, the same sprite the tab buttons are created with
        // below.
        ui.txtButton = Text("ButBuyOrPlayText", OnClick(Image("ButBuyOrPlay", u).gameObject, store.ClickOnBuyOrPlayButton).transform, "PLAY");
        string[] stats = { "Health", "Damage", "Speed" };
        ui.txtParams = new Text[3];
        ui.txtParamsImpact = new Text[3];
        // Stat i, in the order Health, Damage, Speed, gets its value text, its impact text and an
        // improve button that passes i.
        for (int i = 0; i < 3; i++)
        {
            ui.txtParams[i] = Text("Param" + stats[i], u);
            ui.txtParamsImpact[i] = Text("Param" + stats[i] + "Impact", u);
            OnClick(Shared.Button("ButImprove" + stats[i], u, "+"), store.ClickOnBuyImproveParams, i);
        }
        var tabs = System.Enum.GetNames(typeof(MI_MenuStore.eDrumTab));
        ui.PanelDrums = new MI_StoreUI.DrumPanel[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            // Panel i and its tab button take eDrumTab's name i, and the tab passes i to
            // ShowSkinPanelTab, so the enum's order sets the panel order.
            var panel = Off(Obj(tabs[i] + "Panel", u));
            ui.PanelDrums[i] = new MI_StoreUI.DrumPanel { DrumTabPanel = panel, DrumButton = Image("Tab" + tabs[i], u, "TabInactive") };
            OnClick(ui.PanelDrums[i].DrumButton.gameObject, store.ShowSkinPanelTab, i);
            // Only the Abilities panel gets a description text, and every tab except
            // AllSkinElements has a single drum.
            if (i == (int)MI_MenuStore.eDrumTab.Abilities) ui.txtAbilityDescription = Text("AbilityDescription", panel.transform);
            if (i != (int)MI_MenuStore.eDrumTab.AllSkinElements)
            {
                ui.PanelDrums[i].Drum = new[] { Drum(tabs[i] + "Drum", panel.transform) };
                continue;
            }
            // The skin tab's pages (fore limbs, body, hind limbs), a drum on each, with their dots and arrows.
            var pages = Obj("AllSkinPages", panel.transform);
            var snap = pages.AddComponent<HorizontalScrollSnap>();
            snap.Content = pages.transform;
            ui.PanelDrums[i].Drum = new StoreDrum[3];
            string[] parts = System.Enum.GetNames(typeof(MI_MenuStore.eSubSkinTab));
            // Page p and its drum are named after eSubSkinTab name p, in the enum's order, for the
            // first three names.
            for (int p = 0; p < 3; p++) ui.PanelDrums[i].Drum[p] = Drum(parts[p] + "Drum", Obj("Page" + parts[p], pages.transform).transform);
            snap.NextButton = OnClick(Shared.Button("SkinPageNext", panel.transform, ">"), snap.NextScreen).gameObject;
            snap.PrevButton = OnClick(Shared.Button("SkinPagePrev", panel.transform, "<"), snap.PreviousScreen).gameObject;
            var handler = pages.AddComponent<Menu.Store.AllSkinElementsHandler>();
            handler.Points = new[] { Image("SkinPageDot0", panel.transform), Image("SkinPageDot1", panel.transform), Image("SkinPageDot2", panel.transform) };
            handler.sprPoints = new[] { Spr("Dot"), Spr("DotActive") };
            // The page argument is ignored; whichever page the scroll ends on, OnChangedTab runs.
            snap.OnSelectionChangeEndEvent = page => handler.OnChangedTab();
        }
        return ui;
    }

    // A drum with its slots (tap <name>Slot<i>) and its arrows (<name>Prev, <name>Next).
    static StoreDrum Drum(string name, Transform parent)
    {
        var drum = Add<StoreDrum>(name, parent);
        // The arrows turn the drum by -1 and +1, and each of the five slots passes its index to
        // ClickOnElement.
        OnClick(Shared.Button(name + "Prev", drum.transform, "<"), drum.Turn, -1);
        OnClick(Shared.Button(name + "Next", drum.transform, ">"), drum.Turn, 1);
        drum.Elements = new DrumElement[5];
        for (int i = 0; i < drum.Elements.Length; i++)
        {
            string n = name + "Slot" + i;
            var img = Image(n, drum.transform);
            OnClick(img.gameObject, drum.ClickOnElement, i);
            Transform t = img.transform;
            var cards = Obj(n + "Cards", t);
            // Each slot's backimg is left null; all its other parts are children of the slot
            // image.
            drum.Elements[i] = new DrumElement
            {
                obj = img.gameObject, img = img, backimg = null,
                objActived = Obj(n + "Available", t), objLocked = Image(n + "Locked", t, "Lock").gameObject, objCards = cards,
                txtCardsCount = Text(n + "CardsCount", cards.transform), txtDiscount = Text(n + "Discount", cards.transform),
            };
        }
        return drum;
    }

    public static MI_MenuOfferWall OfferWall(Transform ui)
    {
        // The offer wall starts hidden, and its close button calls Hide.
        var wall = Off(Obj("OfferWall", ui));
        Text("OfferWallText", wall.transform, "Offers");
        var offerWall = wall.AddComponent<MI_MenuOfferWall>();
        OnClick(Shared.Button("OfferWallClose", wall.transform, "X"), offerWall.Hide);
        return offerWall;
    }
}
