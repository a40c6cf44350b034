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
        if (!PrefabsManager.Link) Persistent();

        Transform managers = Obj("MenuManagers").transform;
        Add<RemoteSettingHelper>("RemoteSettingHelper", managers);
        var lootboxes = Add<LootboxManager>("LootboxManager", managers);
        lootboxes.sprEmpty = Spr("LootboxEmpty");
        lootboxes.sprLootbox = Sprs("Lootbox", 3);
        lootboxes.meshLootbox = new[] { Art<Mesh>("Lootbox0"), Art<Mesh>("Lootbox1"), Art<Mesh>("Lootbox2") };
        lootboxes.sprPrizeIcon = Sprs("PrizeIcon", 4);
        lootboxes.sprPrizeBackground = Sprs("PrizeBack", 4);
        Add<AdsManager>("AdsManager", managers);
        Add<DailyRewardController>("DailyRewardController", managers);
        var iap = Add<IAP.InAppManager>("InAppManager", managers);
        Add<Analytics>("Analytics", managers);
        Add<MarkController>("MarkController", managers);
        Shared.Managers(managers);

        Player player = Shared.Player("Player");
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
        Text("ButPlay", m, "PLAY");
        main.objTips = Text("Tips", m, "Tap the monster, the loot box stone and the chest").gameObject;
        var panel = Obj("ButtonsPanel", m);
        main.animatorButtonsPanel = panel.AddComponent<Animator>();
        main.animatorButtonsPanel.AddState("Idle", 0f, null);
        foreach (string s in new[] { "Settings_Show", "Settings_Hide", "Contacts_Show", "Contacts_Hide" })
        {
            main.animatorButtonsPanel.AddState(s, 0.5f, null);
            main.animatorButtonsPanel.AddTransition(s, s);
        }
        Transform settings = Obj("SettingsPanel", panel.transform).transform;
        main.imgSoundSpr = Image("SoundButton", settings);
        main.sprSound = new[] { Spr("SoundOn"), Spr("SoundOff") };
        Image("NoAdsBut", settings, "NoAds");
        Transform contacts = Obj("ContactsPanel", panel.transform).transform;
        Image("RateTheGame", contacts, "Rate");
        Image("MoreGames", contacts, "MoreGames");
        Image("Contacts", contacts, "Contacts");
        main.DailyRewardMenu = Add<RewardUIController>("DailyRewardMenu", m);
        main.inptInputName = Add<InputField>("NickName", m);
        main.inptInputName.image = main.inptInputName.gameObject.AddComponent<Image>();
        Host.EndEdit[main.inptInputName] = main.ChangedNickName;
        main.txtPlayerNickNameField = Text("NickNameText", m);

        // The 3D menu scene: the loot box stone and the daily chest.
        var chests = Add<BonusChestManager>("BonusChestManager", managers);
        var chest = Obj("MenuChest");
        chests.animatorMainMenu = chest.AddComponent<Animator>();
        chests.animatorMainMenu.AddState("Closed", 0f, null);
        chests.animatorMainMenu.AddState("Opened", 0.5f, null);
        chests.animatorMainMenu.AddTransition("IsOpened", "Opened");
        chests.textChestTimer = Add<TextMeshPro>("ChestTimer", chest.transform);
        Obj("LootboxStone");

        // Game mode choice and the loading screen.
        var mode = Add<MI_MenuGameMode>("GameModeMenu", ui);
        menu.GameMode = mode;
        mode.PlayerCameraGameMode = new[] { Obj("GameModePlayerCamera") };
        mode.GameModeInterface = Obj("GameModeInterface", mode.transform);
        mode.ChangeGameModeInterface = Obj("ChangeGameModeInterface", mode.GameModeInterface.transform);
        foreach (string s in new[] { "Classic", "Survive", "Scavenger" }) Text("But" + s, mode.ChangeGameModeInterface.transform, s);
        mode.LoadingInterface = Obj("LoadingInterface", mode.GameModeInterface.transform);
        Text("LoadingText", mode.LoadingInterface.transform, "Loading...");

        menu.Store = StoreScreen.Build(ui, iap);
        menu.StoreExchangeCurrency = menu.Store.SubMenu[2].GetComponent<MI_StoreCurrencyExchange>();
        menu.Achievements = Achievements(ui);
        menu.OpenLootbox = OpenLootbox(Add<MI_MenuOpenLootbox>("OpenLootbox", ui), "Lootbox");
        menu.OpenChest = OpenChest(ui);
        menu.OfferWall = StoreScreen.OfferWall(ui);
    }

    // Kept by DontDestroyOnLoad: built with the first Menu scene only.
    static void Persistent()
    {
        var prefabs = Add<PrefabsManager>("PrefabsManager");
        prefabs.StatusBar = Prefab(Shared.StatusBar());
        var skins = Add<PrefabsMonsterSkin>("PrefabsMonsterSkin");
        skins.Skin = Catalog.Skins();
        skins.AlphaAndMisc = new[] { Art<Material>("Alpha"), Art<Material>("Misc") };
        Add<PrefabsAbilities>("PrefabsAbilities").PoolAbilitiesData = Catalog.Abilities();
        var satellites = Add<PrefabsSatellites>("PrefabsSatellites");
        satellites.PoolSatellitesData = Catalog.Satellites();
        satellites.prefabSatellite = Prefab(Shared.Satellite());
        Shared.Persistent();
    }

    static MI_MenuAchievements Achievements(Transform ui)
    {
        var a = Add<MI_MenuAchievements>("Achievements", ui);
        Transform t = a.transform;
        a.LootboxCamera = Cam("AchievementsLootboxCamera");
        a.InfoDialog = Shared.AchievementsInfoDialog(t);
        a.PrefabAchievementItem = Prefab(Shared.AchievementItem());
        a.trsAchievementsListContent = Obj("AchievementsList", t).transform;
        a.sprProgressBar = new[] { Spr("ProgressEmpty"), Spr("ProgressFull") };
        a.sprBackAchievementNormal = Spr("AchievementBack");
        a.sprBackAchievementFinal = Spr("AchievementBackFinal");
        a.sprIconBack = Sprs("AchievementIconBack", 5);
        a.txtLootboxCount = new[] { Text("LootboxCount0", t), Text("LootboxCount1", t), Text("LootboxCount2", t) };
        return a;
    }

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
        o.InfoDialog = Shared.LootboxInfoDialog(t);
        o.objActionObject = Obj(name + "Object");
        o.meshActionObject = o.objActionObject.AddComponent<SkinnedMeshRenderer>();
        o.txtInformationText = Text(name + "Information", t, "Tap to open");
        o.txtDNAcount = Text(name + "DNA", t);
        o.txtLVLPointscount = Text(name + "LVLPoints", t);
        o.imgButtonOpenLBOrNextCard = Image(name + "OpenButton", t);
        o.sprButtonOpenLootbox = Spr("ButtonOpenLootbox");
        o.sprButtonNextCardInLootbox = Spr("ButtonNextCard");
        Shared.Animate(o.objActionObject, o is MI_MenuOpenChest);
        return o;
    }

    static MI_MenuOpenChest OpenChest(Transform ui)
    {
        var c = OpenLootbox(Add<MI_MenuOpenChest>("OpenChest", ui), "Chest");
        c.objChest = c.objActionObject;
        c.SceneCamera = c.LootboxCamera;
        c.objAdsButton = Text("ChestAdsButton", c.transform, "One more chest for a video").gameObject;
        c.objStoreButton = Text("ChestStoreButton", c.transform, "Store").gameObject;
        return c;
    }
}
