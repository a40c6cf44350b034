/*
 * Creates the Menu scene: its managers, the player's monster, the MI_Menu root and each screen
 * MI_Menu holds, wiring every button to the component method it calls. The managers and main menu
 * come first, then the game mode screen, the store from StoreScreen, the achievements, the loot
 * box and chest screens and the offer wall. The main menu's links to those screens are added last,
 * once the screens exist. The loot box and chest screens share one setup, OpenLootbox<T>, and each
 * then gives its action object its own animator states and buttons.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

// The "Menu" scene as its scene file holds it: managers, the player's model, MI_Menu and its screens.
public static class MenuScene
{
    public static void Build()
    {
        Transform managers = Shared.Managers("MenuManagers");
        var lootboxes = Add<LootboxManager>("LootboxManager", managers);
        lootboxes.sprEmpty = Spr("LootboxEmpty");
        // Three loot box sprites to go with the three meshes below, and four of each prize sprite.
        lootboxes.sprLootbox = Sprs("Lootbox", 3);
        lootboxes.meshLootbox = new[] { Art<Mesh>("Lootbox0"), Art<Mesh>("Lootbox1"), Art<Mesh>("Lootbox2") };
        lootboxes.sprPrizeIcon = Sprs("PrizeIcon", 4);
        lootboxes.sprPrizeBackground = Sprs("PrizeBack", 4);
        Add<DailyRewardController>("DailyRewardController", managers);
        var iap = Add<IAP.InAppManager>("InAppManager", managers);
        Add<MarkController>("RateGamePopup");

        Shared.Player("Player");
        var menu = Add<MI_Menu>("Menu");
        Transform ui = menu.transform;
        menu.UI = Add<MI_UIElements>("MenuUI", ui);

        // Main menu; MI_Menu.Start looks its panels up by these names.
        var main = Add<MI_MenuMain>("MainMenuInterface", ui);
        Transform m = main.transform;
        menu.Main = main;
        main.SceneCamera = Cam("MainSceneCamera", m);
        main.PlayerMenuCamera = new[] { Obj("MainPlayerCamera") };
        main.parentForPlayer = Obj("MainPlayerPlace").transform;
        Text("Logo", m, "Monsters");
        OnClick(Text("ButPlay", m, "PLAY").gameObject, main.ClickOnPlay);
        main.objTips = Text("Tips", m, "Tap the monster, the loot box stone and the chest").gameObject;
        var panel = Obj("ButtonsPanel", m);
        main.animatorButtonsPanel = panel.AddComponent<Animator>();
        main.animatorButtonsPanel.AddState("Idle", 0f, null);
        // Each of the four panel states lasts 0.5 and gets a transition of its own name, beside an
        // Idle state of length 0.
        foreach (string s in new[] { "Settings_Show", "Settings_Hide", "Contacts_Show", "Contacts_Hide" })
        {
            main.animatorButtonsPanel.AddState(s, 0.5f, null);
            main.animatorButtonsPanel.AddTransition(s, s);
        }
        OnClick(Shared.Button("ButSettings", panel.transform, "Settings"), main.ClickOnSettingsButton);
        OnClick(Shared.Button("ButContacts", panel.transform, "Contacts"), main.ClickOnContactsButton);
        Transform settings = Obj("SettingsPanel", panel.transform).transform;
        main.imgSoundSpr = Image("SoundButton", settings);
        OnClick(main.imgSoundSpr.gameObject, main.ClickOnChangeSoundSettings);
        main.sprSound = new[] { Spr("SoundOn"), Spr("SoundOff") };
        Image("NoAdsBut", settings, "NoAds");
        Transform contacts = Obj("ContactsPanel", panel.transform).transform;
        Image("RateTheGame", contacts, "Rate");
        Image("MoreGames", contacts, "MoreGames");
        Image("Contacts", contacts, "Contacts");
        main.DailyRewardMenu = Add<RewardUIController>("DailyRewardMenu", m);
        main.inptInputName = Add<InputField>("NickName", m);
        main.inptInputName.image = main.inptInputName.gameObject.AddComponent<Image>();
        // The nickname field's end-edit handler is kept in Host.EndEdit under the field itself,
        // not added as a listener on it.
        Host.EndEdit[main.inptInputName] = main.ChangedNickName;
        main.txtPlayerNickNameField = Text("NickNameText", m);

        // The 3D menu scene: the loot box stone and the daily chest.
        var chests = Add<BonusChestManager>("BonusChestManager", managers);
        var chest = Obj("MenuChest");
        chests.animatorMainMenu = chest.AddComponent<Animator>();
        // The chest starts in Closed and moves to Opened, which lasts 0.5, through the IsOpened
        // transition.
        chests.animatorMainMenu.AddState("Closed", 0f, null);
        chests.animatorMainMenu.AddState("Opened", 0.5f, null);
        chests.animatorMainMenu.AddTransition("IsOpened", "Opened");
        chests.textChestTimer = Add<TextMeshPro>("ChestTimer", chest.transform);
        Obj("LootboxStone");

        // Game mode choice and the loading screen; a fresh GameMode each time (Classic), kept into the Game scene.
        Add<GameMode>("GameMode");
        var mode = Add<MI_MenuGameMode>("GameModeMenu", ui);
        menu.GameMode = mode;
        mode.PlayerCameraGameMode = new[] { Obj("GameModePlayerCamera") };
        mode.GameModeInterface = Obj("GameModeInterface", mode.transform);
        mode.ChangeGameModeInterface = Obj("ChangeGameModeInterface", mode.GameModeInterface.transform);
        // Each mode button passes its own caption, Classic, Survive or Scavenger, to
        // ChooseGameMode.
        foreach (string s in new[] { "Classic", "Survive", "Scavenger" })
            OnClick(Text("But" + s, mode.ChangeGameModeInterface.transform, s).gameObject, mode.ChooseGameMode, s);
        // Back hides the mode screen and then shows the main menu, the two actions being given in
        // that order.
        OnClick(Shared.Button("ButGameModeBack", mode.ChangeGameModeInterface.transform, "<"), mode.Hide, main.Show);
        mode.LoadingInterface = Obj("LoadingInterface", mode.GameModeInterface.transform);
        Text("LoadingText", mode.LoadingInterface.transform, "Loading...");

        menu.Store = StoreScreen.Build(ui, iap);
        // Read by index from the store's sub-menu list, so it depends on StoreScreen adding the
        // exchange panel at the CurrencyExchange position.
        menu.StoreExchangeCurrency = menu.Store.SubMenu[(int)MI_MenuStore.eSubMenu.CurrencyExchange].GetComponent<MI_StoreCurrencyExchange>();
        menu.Achievements = Achievements(ui, main);
        menu.OpenLootbox = OpenLootbox(ui);
        menu.OpenChest = OpenChest(ui);
        menu.OfferWall = StoreScreen.OfferWall(ui);

        // The main menu's ways to the other screens: the modes button, and the scene objects that the tips
        // name (the monster leads to the store, the loot box stone to the achievements and their loot boxes).
        OnClick(Shared.Button("ButGameMode", m, "MODES"), mode.Show);
        // Each tap object takes its name from eOutlineObjects value 0 to 2 and passes that index
        // to ClickOnSceneObject. The same objects are passed to OnClick again below with their
        // screen actions.
        var tap = new GameObject[3];
        for (int i = 0; i < tap.Length; i++)
            OnClick(tap[i] = Obj("Tap" + (MI_MenuMain.eOutlineObjects)i, m), main.ClickOnSceneObject, i);
        // Tap 0 hides the main menu, shows the store and calls ShowSkinPanelTab with 0. Tap 1
        // hides the main menu and shows the achievements. Tap 2 calls ClickOnDailyReward.
        OnClick(tap[0], main.Hide, menu.Store.Show).onClick.AddPersistentListener(menu.Store.ShowSkinPanelTab, 0);
        OnClick(tap[1], main.Hide, menu.Achievements.Show);
        OnClick(tap[2], main.ClickOnDailyReward);
    }

    static MI_MenuAchievements Achievements(Transform ui, MI_MenuMain main)
    {
        var a = Add<MI_MenuAchievements>("Achievements", ui);
        Transform t = a.transform;
        // The achievements screen's loot box camera is made at the scene root, not under the
        // screen.
        a.LootboxCamera = Cam("AchievementsLootboxCamera");
        var info = Off(Obj("AchievementsInfoDialog", t));
        a.InfoDialog = info.AddComponent<MI_AchievementsInfoDialog>();
        a.InfoDialog.txtInfo = Text("AchievementsInfoText", info.transform);
        a.InfoDialog.objButtonOK = Shared.Button("AchievementsInfoOK", info.transform, "OK");
        a.InfoDialog.objButtonCancel = Shared.Button("AchievementsInfoCancel", info.transform, "Cancel");
        // OK and Cancel are both wired to the info dialog's Hide.
        OnClick(a.InfoDialog.objButtonOK, a.InfoDialog.Hide);
        OnClick(a.InfoDialog.objButtonCancel, a.InfoDialog.Hide);
        // The row template built by AchievementItem is made a prefab and kept with the list
        // content it will fill.
        a.PrefabAchievementItem = Prefab(AchievementItem());
        a.trsAchievementsListContent = Obj("AchievementsList", t).transform;
        a.sprProgressBar = new[] { Spr("ProgressEmpty"), Spr("ProgressFull") };
        a.sprBackAchievementNormal = Spr("AchievementBack");
        a.sprBackAchievementFinal = Spr("AchievementBackFinal");
        a.sprIconBack = Sprs("AchievementIconBack", 5);
        a.txtLootboxCount = new Text[3];
        // Three loot box buttons pass their index, 0 to 2, to ClickOnLootboxButton. Each has its
        // count text as a child, stored at the same index in txtLootboxCount.
        for (int i = 0; i < 3; i++)
            a.txtLootboxCount[i] = Text("LootboxCount" + i, OnClick(Image("ButLootbox" + i, t, "Lootbox" + i).gameObject, a.ClickOnLootboxButton, i).transform);
        OnClick(Shared.Button("ButAchievementsBack", t, "<"), a.Hide, main.Show);
        return a;
    }

    // A row of the achievements list (clones share their children's names: tap AchievAward#<n> for row n).
    static GameObject AchievementItem()
    {
        var item = Add<UIAchievementsItem>("AchievementItem");
        Transform t = item.transform;
        item.imgBackAchiev = item.gameObject.AddComponent<Image>();
        item.txtName = Text("AchievName", t);
        item.txtDescription = Text("AchievDescription", t);
        item.txtPickUp = Text("AchievPickUp", t, "PICK UP");
        item.imgIcon = Image("AchievIcon", t);
        item.imgBackIcon = Image("AchievIconBack", t);
        item.imgAward = Image("AchievAward", t);
        OnClick(item.imgAward.gameObject, item.ClickOnAward);
        // Five progress images, AchievProgress0 to AchievProgress4, are appended in that order to
        // the item's list.
        for (int i = 0; i < 5; i++) item.imgProgressItems.Add(Image("AchievProgress" + i, t));
        return item.gameObject;
    }

    /// <summary>
    /// Shared by the loot box and chest screens. The name parameter prefixes every object, so
    /// Lootbox and Chest give distinct names such as LootboxCamera and ChestCamera. The action
    /// object is created at the scene root with a SkinnedMeshRenderer, and each caller then gives
    /// it its own animator.
    /// </summary>
    static T OpenLootbox<T>(T o, string name) where T : MI_MenuOpenLootbox
    {
        Transform t = o.transform;
        o.LootboxCamera = Cam(name + "Camera");
        var card = Obj(name + "PrizeCard", t).transform;
        o._PrizeCard = new MI_MenuOpenLootbox.PrizeCard
        {
            Background = Add<SpriteRenderer>(name + "CardBackground", card),
            Icon = Add<SpriteRenderer>(name + "CardIcon", card),
            Text = Add<TextMeshPro>(name + "CardText", card),
        };
        // The info dialog starts hidden with its fixed question; its OK and Cancel buttons are
        // added in OpenLootbox(Transform).
        var info = Off(Obj(name + "InfoDialog", t));
        o.InfoDialog = info.AddComponent<MI_LooboxInfoDialog>();
        Text(name + "InfoText", info.transform, "Open all loot boxes?");
        o.objActionObject = Obj(name + "Object");
        o.meshActionObject = o.objActionObject.AddComponent<SkinnedMeshRenderer>();
        o.txtInformationText = Text(name + "Information", t, "Tap to open");
        o.txtDNAcount = Text(name + "DNA", t);
        o.txtLVLPointscount = Text(name + "LVLPoints", t);
        o.imgButtonOpenLBOrNextCard = Image(name + "OpenButton", t);
        o.sprButtonOpenLootbox = Spr("ButtonOpenLootbox");
        o.sprButtonNextCardInLootbox = Spr("ButtonNextCard");
        return o;
    }

    // The loot box model's clips: state, length, next state, events at its end.
    static MI_MenuOpenLootbox OpenLootbox(Transform ui)
    {
        var o = OpenLootbox(Add<MI_MenuOpenLootbox>("OpenLootbox", ui), "Lootbox");
        var a = o.objActionObject.AddComponent<Animator>();
        // Traced through the states: the Move transition leads to Move, which after 1 continues to
        // Opened. ShowCard runs for 1 into CardShowed, HideCard runs for 0.5 back to Opened for
        // the next card, and Hide runs for 1 back to Idle. Each state's listed events come at its
        // end.
        a.AddState("Idle", 0.1f, null, "OnLootboxtStartIdleAnimation", "OnStartMainIdleAnimation");
        a.AddState("Move", 1f, "Opened", "OnLootboxStopMoving");
        a.AddState("Opened", 0f, null);
        a.AddState("ShowCard", 1f, "CardShowed", "OnPrizeCardShowed");
        a.AddState("CardShowed", 0f, null);
        a.AddState("HideCard", 0.5f, "Opened", "OnPrizeCardHided");
        a.AddState("Hide", 1f, "Idle");
        foreach (string s in new[] { "Move", "ShowCard", "Hide" }) a.AddTransition(s, s);
        // Four prize-specific triggers, HideCardDNA through HideCardWeapon, all lead to the same
        // HideCard state.
        foreach (string s in new[] { "DNA", "LVLPoints", "SkinElement", "Weapon" }) a.AddTransition("HideCard" + s, "HideCard");
        o.objActionObject.AddComponent<AnimOpenLootbox>();
        Transform t = o.transform;
        OnClick(o.imgButtonOpenLBOrNextCard.gameObject, o.ClickOnOpenLootbox);
        OnClick(Shared.Button("LootboxOpenAll", t, "Open all"), o.ClickOnOpenAllLootboxes);
        // Both close buttons call ClickOnCloseMenu, passing 0 for the store and 1 for the
        // achievements.
        OnClick(Shared.Button("LootboxToStore", t, "Store"), o.ClickOnCloseMenu, 0);
        OnClick(Shared.Button("LootboxToAchievements", t, "Achievements"), o.ClickOnCloseMenu, 1);
        OnClick(Shared.Button("LootboxInfoOK", o.InfoDialog.transform, "OK"), o.InfoDialog.ClickOnOK);
        OnClick(Shared.Button("LootboxInfoCancel", o.InfoDialog.transform, "Cancel"), o.InfoDialog.ClickOnCancel);
        return o;
    }

    static MI_MenuOpenChest OpenChest(Transform ui)
    {
        var c = OpenLootbox(Add<MI_MenuOpenChest>("OpenChest", ui), "Chest");
        var a = c.objActionObject.AddComponent<Animator>();
        a.AddState("Idle", 0f, null);
        // The chest has a single opening state of length 2 that ends in Opened and raises
        // OnPrizeCardShowed. The Move trigger starts it and Reset leads back to Idle.
        a.AddState("Open", 2f, "Opened", "OnPrizeCardShowed");
        a.AddState("Opened", 0f, null);
        a.AddTransition("Move", "Open");
        a.AddTransition("Reset", "Idle");
        c.objActionObject.AddComponent<AnimOpenChest>();
        // objChest is the same object as the action object that OpenLootbox<T> built.
        c.objChest = c.objActionObject;
        c.SceneCamera = Cam("ChestSceneCamera");
        c.objAdsButton = Shared.Button("ChestAdsButton", c.transform, "One more chest for a video");
        c.objStoreButton = Shared.Button("ChestStoreButton", c.transform, "Store");
        // Here the shared open button calls TapToChest instead of the loot box screen's
        // ClickOnOpenLootbox.
        OnClick(c.imgButtonOpenLBOrNextCard.gameObject, c.TapToChest);
        OnClick(c.objAdsButton, c.ClickOnButtonRewardMoreChest);
        OnClick(c.objStoreButton, c.ClickOnButtonBackToStore);
        return c;
    }
}
