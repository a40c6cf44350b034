/*
 * Drives the main menu through the same scripted commands and checks settings, the nickname, game
 * modes, achievements, loot boxes, the daily chest and values read from RemoteSettings. The
 * constructor lets one frame pass before every test. Me is the menu's player, whose PlayerData,
 * LootboxData and AchievementData the tests read and change directly. Loot-box tests call
 * UnitPrizes first, so Credited can count cards as a plain sum of balances. Field reads private
 * fields by reflection to see settings once they are applied.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Main menu, game modes, achievements, loot boxes, daily chest, remote settings.
public class MenuTests : HostTest
{
    static Player Me => MI_Menu.Link.player;

    public MenuTests()
    {
        Run("frames 1");
    }

    /// <summary>
    /// Reads instance fields only, public or not. A wrong name gives null from GetField, so the
    /// following GetValue call throws a NullReferenceException.
    /// </summary>
    static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    /// <summary>
    /// True only when the object and all of its parents are active.
    /// </summary>
    static bool Active(string name)
    {
        return Host.Find(name).activeInHierarchy;
    }

    // Achievement rows in the order the list shows them.
    List<string> Rows()
    {
        // Takes each "text AchievName: " line of the screen dump, cuts that 17-character prefix
        // and keeps dump order, which the tests read as the list's order.
        return Screen().Split('\n').Where(l => l.StartsWith("text AchievName: ")).Select(l => l.Substring(17).Trim()).ToList();
    }

    /// <summary>
    /// Returns the first achievement row of the type; First throws if there is none.
    /// </summary>
    static UIAchievementsItem Row(Achievement.eType type)
    {
        return Engine.AllObjects.Select(o => o.GetComponent<UIAchievementsItem>()).First(i => i != null && i.AchievType == type);
    }

    // Every card credited so far, when each prize is worth one unit (DNA prizes 100).
    static int Credited()
    {
        // Adds DNA in hundreds, level points, 9 skin discounts (3 parts times views 0 to 2) and 6
        // weapon discounts (2 types times 3 views). With UnitPrizes, each card adds exactly 1: one
        // DNA card (100) plus one skin card gives 2.
        int n = Me.PlayerData.GetPlayerDNA() / 100 + Me.PlayerData.GetPlayerLVLPoints();
        foreach (MonsterSkin.eSkinElement part in new[] { MonsterSkin.eSkinElement.Body, MonsterSkin.eSkinElement.ForeLimbs, MonsterSkin.eSkinElement.HindLimbs })
            for (int i = 0; i < 3; i++)
                n += Me.LootboxData.GetSkinElementDiscount(part, new ActiveMonsterSkinElement(0, 0, i));
        for (int t = 0; t < 2; t++)
            for (int v = 0; v < 3; v++)
                n += Me.LootboxData.GetWeaponDiscount((Weapons.WeaponsManager.eType)t, v);
        return n;
    }

    /// <summary>
    /// Fixes the prizes of boxes LB1 to LB3 at 100 DNA, or 1 level point, skin card or weapon card,
    /// so each card counts as 1 in Credited.
    /// </summary>
    static void UnitPrizes()
    {
        for (int i = 1; i <= 3; i++)
        {
            RemoteSettings.Set("LB" + i + "_PrizesRangeDNA", "100,100");
            foreach (string k in new[] { "LVLPoints", "SkinElem", "WeaponElem" }) RemoteSettings.Set("LB" + i + "_PrizesRange" + k, "1,1");
        }
    }

    /// <summary>
    /// Gives count boxes of the type, opens the achievements stone and taps ButLootbox followed by
    /// the type's number.
    /// </summary>
    void OpenBoxScreen(LootboxManager.eType type, int count)
    {
        Me.LootboxData.Give(type, count);
        Run("tap TapLootboxStone", "tap ButLootbox" + (int)type);
    }

    // The main menu
    [Fact]
    public void MainMenu_SoundNicknamePanelsAndTips()
    {
        // Taps sound, types a nickname containing Cyrillic letters and opens settings. Sound is
        // saved as 1, and the name keeps only its Latin part, Monster.
        Run("frames 2", "tap SoundButton", "type NickName Monsterчик", "tap ButSettings");
        Assert.Equal(1, PlayerPrefs.GetInt("Settings_Sound"));
        Assert.Equal("Monster", PlayerPrefs.GetString("Data_Name"));
        Assert.True(Get<MI_MenuMain>("MainMenuInterface").animatorButtonsPanel.GetCurrentAnimatorStateInfo(0).IsName("Settings_Show"));
        // Contacts replaces Settings as the buttons panel's animator state.
        Run("tap ButContacts");
        Assert.True(Get<MI_MenuMain>("MainMenuInterface").animatorButtonsPanel.GetCurrentAnimatorStateInfo(0).IsName("Contacts_Show"));
        string before = Screen();
        Assert.Contains("image SoundButton: SoundOn", before);
        Assert.Contains("input NickName: Monster\n", before.Replace("\r", ""));
        Assert.Contains("text Tips:", before);
        // Tips stay until each scene object was tapped (the chest, not due, keeps the main menu).
        DailyRewardController.Instance.ResetNextRewardTime();
        // With the chest not due, tapping it leaves the main menu up. The stone and achievements
        // alone do not clear the tips; they go only once the monster and the store are visited
        // too.
        Run("tap TapChest", "tap TapLootboxStone", "tap ButAchievementsBack");
        Assert.True(Active("Tips"));
        Run("tap TapMonster", "tap ButStoreBack");
        Assert.DoesNotContain("text Tips:", Screen());
        NoErrors();
    }

    [Theory]
    [InlineData("ЁжЯя42", "Ё42")]
    public void Nickname_DropsBasicCyrillicLetters(string typed, string kept)
    {
        // Ё (U+0401) lies outside the block U+0410 to U+044F that ж, Я and я belong to, so only Ё
        // survives, along with the digits.
        Run("type NickName " + typed);
        Assert.Equal(kept, PlayerPrefs.GetString("Data_Name"));
    }

    [Fact]
    public void OfferWall_OpensOnEveryFifthShowing()
    {
        var opened = new List<int>();
        // Counts showings from the saved OfferWall_ShowFreq, so the expected 5 and 10 assume it
        // starts at 0. Each pass visits the store once and closes the wall if it opened.
        int shown = PlayerPrefs.GetInt("OfferWall_ShowFreq");
        for (int i = 1; i <= 10; i++)
        {
            Run("tap TapMonster", "tap ButStoreBack");
            if (Active("OfferWall")) opened.Add(shown + i);
            Run("tap OfferWallClose");
        }
        Assert.Equal(new[] { 5, 10 }, opened);
    }

    // Game modes
    [Fact]
    public void GameMode_ChosenModeStartsTheGameScene()
    {
        // The loading text shows right after the tap. After 70 frames the game scene is up, in
        // Survive mode, with 59 on the timer.
        Run("tap ButGameMode", "tap ButSurvive");
        Assert.Contains("text LoadingText: Loading...", Screen());
        Run("frames 70");
        Assert.NotNull(GameManager.Link);
        Assert.Equal(GameMode.eGameMode.Survive, GameMode.Link.GetGameMode());
        Assert.Contains("text TimerText: 59", Screen());
        NoErrors();
    }

    [Fact]
    public void Play_AfterASurviveRound_StartsClassic()
    {
        Run("tap ButGameMode", "tap ButSurvive", "frames 70");
        // At 59.5 s elapsed, the Survive round ends within 30 frames. Back in the menu, ButPlay
        // starts Classic, which has no timer.
        GameManager.Link.SessionTime = 59.5f;
        Run("frames 30", "tap ButBackToMenu", "frames 2", "tap ButPlay", "frames 5");
        Assert.NotNull(GameManager.Link);
        Assert.Equal(GameMode.eGameMode.Classic, GameMode.Link.GetGameMode());
        // Exactly one GameMode object exists after two game-scene loads.
        Assert.Single(Engine.AllObjects, o => o.GetComponent<GameMode>() != null);
        Assert.DoesNotContain("TimerText", Screen());
        NoErrors();
    }

    // Achievements
    [Fact]
    public void Achievements_VideoProgressMovesRowUp_AwardGivesALootbox()
    {
        // Watching a video in the store advances Watcher, which then heads the achievement list
        // with its pick-up text shown.
        Run("tap TapMonster", "tap ButImproveHealth", "tap ButWatchVideo", "tap ButStoreBack", "tap TapLootboxStone");
        Assert.Equal("Watcher", Rows()[0]);
        Assert.True(Row(Achievement.eType.Watcher).txtPickUp.gameObject.activeInHierarchy);
        // Taking the award gives one box, counted in CountLootbox_0 and on the HUD, and moves the
        // row down from the top.
        Run("tap AchievAward#9");
        Assert.Equal(1, PlayerPrefs.GetInt("CountLootbox_0"));
        Assert.Contains("text LootboxCount0: 1", Screen());
        Assert.NotEqual("Watcher", Rows()[0]);
        Run("tap ButLootbox0");
        Assert.True(Active("OpenLootbox"));
        NoErrors();
    }

    [Fact]
    public void Achievements_AwardIconStates_AndAwardTakenOnce()
    {
        Run("tap TapLootboxStone");
        UIAchievementsItem row = Row(Achievement.eType.Exterminator);
        // Before progress the award icon is Lootbox0 at half opacity with no pick-up text. After
        // 25 progress the icon is opaque and the pick-up text shows.
        Assert.Equal(("Lootbox0", 0.5f, false), (row.imgAward.sprite.name, row.imgAward.color.a, row.txtPickUp.gameObject.activeSelf));
        Me.AchievementData.AddProgress(Achievement.eType.Exterminator, 25);   // levels 0 and 1 reached
        Assert.Equal(("Lootbox0", 1f, true), (row.imgAward.sprite.name, row.imgAward.color.a, row.txtPickUp.gameObject.activeSelf));
        // Two taps take two awards, giving two Type1 boxes. The row then shows Lootbox1 dimmed
        // again and sits fourth in the list.
        Run("tap AchievAward#3", "tap AchievAward#3");
        Assert.Equal(2, Me.LootboxData.GetCountLootBox(LootboxManager.eType.Type1));
        Assert.Equal(("Lootbox1", 0.5f, false), (row.imgAward.sprite.name, row.imgAward.color.a, row.txtPickUp.gameObject.activeSelf));
        Assert.Equal(3, Rows().IndexOf("Exterminator"));
        // a single-goal achievement taken is done: empty award, row sent to the end
        Me.AchievementData.AddProgress(Achievement.eType.Critic, 1);
        // Critic needs a single step; its award gives one Type3 box and finishes the row.
        Run("tap AchievAward#1");
        Assert.Equal(1, Me.LootboxData.GetCountLootBox(LootboxManager.eType.Type3));
        Assert.Equal("LootboxEmpty", Row(Achievement.eType.Critic).imgAward.sprite.name);
        Assert.Equal("Critic", Rows().Last());
        Assert.Equal("You have reached all the goals here!", Row(Achievement.eType.Critic).txtDescription.text);
    }

    [Fact]
    public void LootboxButton_WithoutBoxes_ShowsTheInfoDialog()
    {
        // With no boxes of this type, the button opens the info dialog instead of the opening
        // screen, and OK closes it.
        Run("tap TapLootboxStone", "tap ButLootbox2");
        Assert.True(Active("AchievementsInfoDialog"));
        Assert.False(Active("OpenLootbox"));
        Run("tap AchievementsInfoOK");
        Assert.False(Active("AchievementsInfoDialog"));
    }

    // Loot boxes
    [Fact]
    public void Lootbox_CardsShownOneByOneAndCredited_ThenCloseToStore()
    {
        UnitPrizes();
        OpenBoxScreen(LootboxManager.eType.Type2, 1);
        // After the first card, the box count drops to 0 and exactly one card is credited. The
        // remaining count plus that card gives the box's total.
        Run("tap LootboxOpenButton", "frames 70");
        Assert.Equal(0, Me.LootboxData.GetCountLootBox(LootboxManager.eType.Type2));
        int cards = 1 + Me.LootboxData.GetCountCardInOppenedLootbox();
        Assert.Equal(1, Credited());
        // Taps on, up to 10 times, until the empty notice shows, then checks that every card was
        // credited exactly once. Going to the store credits nothing more.
        for (int i = 0; i < 10 && !Active("LootboxInformation"); i++) Run("tap LootboxOpenButton", "frames 70");
        Assert.Contains("text LootboxInformation: All your loot boxes are empty", Screen());
        Assert.Equal(cards, Credited());
        Run("tap LootboxToStore", "frames 5");
        Assert.True(Active("Store"));
        Assert.False(Active("OpenLootbox"));
        Assert.Equal(cards, Credited());
        NoErrors();
    }

    [Fact]
    public void Lootbox_ClosedMidway_CreditsTheRestOnce_AndGoesToAchievements()
    {
        UnitPrizes();
        OpenBoxScreen(LootboxManager.eType.Type3, 1);
        Run("tap LootboxOpenButton", "frames 70");
        int cards = 1 + Me.LootboxData.GetCountCardInOppenedLootbox();
        // Leaving after the first card credits the rest in one go and empties the remaining count.
        Run("tap LootboxToAchievements", "frames 10");
        Assert.Equal(cards, Credited());
        Assert.Equal(0, Me.LootboxData.GetCountCardInOppenedLootbox());
        Assert.True(Active("Achievements"));
    }

    [Fact]
    public void Lootbox_OpenAll_OpensEveryBox_CancelKeepsThem()
    {
        UnitPrizes();
        OpenBoxScreen(LootboxManager.eType.Type1, 3);
        // Cancel in the confirm dialog keeps all 3 boxes, though the box model is already loaded.
        Run("tap LootboxOpenAll", "tap LootboxInfoCancel");
        Assert.Equal(3, Me.LootboxData.GetCountLootBox(LootboxManager.eType.Type1));
        Assert.NotNull(Get<SkinnedMeshRenderer>("LootboxObject").sharedMesh);
        // Confirming opens all three. With 1 to 2 cards per Type1 box, the credit lies between 3
        // and 6.
        Run("tap LootboxOpenAll", "tap LootboxInfoOK", "frames 300");
        Assert.False(Me.LootboxData.IsPlayerHaveAnyLootbox());
        Assert.True(Active("LootboxInformation"));
        Assert.InRange(Credited(), 3, 6);
        NoErrors();
    }

    // Weapon cards go to views that cost DNA, never to the free start weapon (MeleeWeapon view 0).
    [Fact]
    public void Lootbox_WeaponCardsSkipTheFreeView()
    {
        // 100 draws are expected to reach all four paid views, and MeleeWeapon view 0 must never
        // appear.
        var drawn = Enumerable.Range(0, 100).Select(_ => Weapons.WeaponsManager.GenerateRandomWeapon()).Select(w => w.Type + "_" + w.ViewID);
        Assert.Equal(new[] { "Firearm_0", "Firearm_1", "MeleeWeapon_1", "MeleeWeapon_2" }, drawn.Distinct().OrderBy(x => x));
    }

    // Prizes are drawn by weight: of two equal weights, each is drawn.
    [Fact]
    public void Lootbox_PrizeDrawReachesEveryWeight()
    {
        // Two equal weights make a one-sided run of 100 draws unlikely (2 × 0.5^100).
        var drawn = Enumerable.Range(0, 100).Select(_ => Helper.RandomDistrib.GetRandomElementIndex(new List<int> { 1, 1 }));
        Assert.Equal(new[] { 0, 1 }, drawn.Distinct().OrderBy(x => x));
    }

    [Theory]
    [InlineData(LootboxManager.eType.Type1, 1, 2)]
    [InlineData(LootboxManager.eType.Type2, 1, 3)]
    [InlineData(LootboxManager.eType.Type3, 1, 3)]
    public void Lootbox_CardsPerBoxType(LootboxManager.eType type, int min, int max)
    {
        var seen = new HashSet<int>();
        // Right after Open, before any card is shown, the count is the box's whole draw. All
        // values in min..max must occur over 200 opens: 1 to 2 for Type1, 1 to 3 for the others.
        Me.LootboxData.Give(type, 200);
        for (int i = 0; i < 200; i++)
        {
            Me.LootboxData.Open(type);
            seen.Add(Me.LootboxData.GetCountCardInOppenedLootbox());
        }
        Assert.Equal(Enumerable.Range(min, max - min + 1), seen.OrderBy(x => x));
    }

    // The daily chest
    [Fact]
    public void DailyChest_OpenedWhenDue_PrizeCredited_VideoGivesAnother_BackToStore()
    {
        RemoteSettings.Set("Chest_PrizesRangeSkinElem", "100,100");
        RemoteSettings.Set("Chest_PrizesRangeLVLPoints", "10,10");
        // The skin and level-point ranges are fixed at 100 and 10. The chest opens when tapped,
        // because it is due at the start of this test.
        Run("frames 2", "tap TapChest");
        Assert.True(Active("OpenChest"));
        Run("tap ChestOpenButton", "tap ChestOpenButton", "frames 70");
        int first = Credited();
        Assert.InRange(first, 10, 20);   // one prize: 1000..2000 DNA, 10 discount cards (capped at 10) or 10 level points
        Assert.False(DailyRewardController.Instance.CanRewardNow());
        Assert.Contains("text ChestTimer: 23:59:", Screen());
        // Once the prize is credited, LootboxPrize_Value reads -1 and the chest is not due for
        // about a day.
        Assert.Equal(-1, PlayerPrefs.GetInt("LootboxPrize_Value"));
        // Watching the ad opens the chest once more and credits a second prize on top of the
        // first.
        Run("tap ChestAdsButton", "tap ChestOpenButton", "frames 70");
        Assert.True(Credited() > first);
        Run("tap ChestStoreButton");
        Assert.True(Active("Store"));
        Assert.False(Active("OpenChest"));
        NoErrors();
    }

    [Fact]
    public void DailyChest_NotDue_StaysClosed()
    {
        // Resetting the reward time makes the chest not due, so a tap leaves the main menu up with
        // the countdown shown.
        DailyRewardController.Instance.ResetNextRewardTime();
        Run("frames 2", "tap TapChest");
        Assert.False(Active("OpenChest"));
        Assert.True(Active("MainMenuInterface"));
        Assert.Contains("text ChestTimer: 23:59:", Screen());
    }

    // Remote settings
    [Fact]
    public void RemoteSettings_ReadAtStartAndOnUpdate()
    {
        Run("frames 2", "tap TapChest");   // the chest reads its ranges at its Start
        // Reads the private prize tables: LootboxPrizesValues is indexed by box and then prize
        // kind, so [2, 0] is LB3's DNA range.
        var ranges = (LootboxManager.LootboxPrizes[,])Field(LootboxManager.Link, "LootboxPrizesValues");
        var chest = (LootboxManager.LootboxPrizes[])Field(MI_Menu.Link.OpenChest, "ChestPrizes");
        Assert.Equal((300, 600), (ranges[2, 0].rangeMin, ranges[2, 0].rangeMax));
        Assert.Equal(3000, PrefabsAbilities.Link.PoolAbilitiesData[1].CostDNA);
        Assert.Equal(10f, PrefabsSatellites.Link.PoolSatellitesData[0].Damage);
        Assert.Equal(1000, chest[0].rangeMin);
        // Each remote update is applied at once to the objects already running: LB3 DNA,
        // Satellite1's damage at pool index 0, and the chest's DNA range.
        Run("remote LB3_PrizesRangeDNA 7,8", "remote Satellite1_PercentDamage 42", "remote Chest_PrizesRangeDNA 5,6");
        Assert.Equal((7, 8), (ranges[2, 0].rangeMin, ranges[2, 0].rangeMax));
        Assert.Equal(42f, PrefabsSatellites.Link.PoolSatellitesData[0].Damage);
        Assert.Equal(5, chest[0].rangeMin);

        // Opens the chest twice, visits the store and starts a Classic round, so the game-scene
        // objects that read settings exist.
        Run("tap ChestOpenButton", "frames 70", "tap ChestAdsButton", "tap ChestOpenButton", "frames 70", "tap ChestStoreButton",
            "tap ButStoreBack", "tap ButGameMode", "tap ButClassic", "frames 70");
        var bites = Get<BitesManager>("BitesManager");
        var beetle = Get<WalkingFood.Beetle>("Beetle0");
        var cemetery = Get<TrapDebuffDamage>("Cemetery");
        var heal = Get<TrapMonsterHeal>("HealingSpot");
        // Defaults first, then the same fields after remote updates. coefToHitDamage sets
        // coefToBiteDamage, and the first Beetles_CommonParams value is the reward.
        Assert.Equal(1.5f, Field(bites, "coefToBiteDamage"));
        Assert.Equal(10, beetle.RewardDNA);
        Assert.Equal(0.02f, Field(cemetery, "_DamageAmount"));
        Assert.Equal(0.05f, Field(heal, "_HealPercentAmount"));
        Run("remote coefToHitDamage 3", "remote Beetles_CommonParams 99,5,4,6", "remote DeBuff_TakedDamagePercent 0.5",
            "remote Buffheal_PercentAmount 0.25", "remote Monster_BasicSpeed 9");
        Assert.Equal(3f, Field(bites, "coefToBiteDamage"));
        Assert.Equal(99, beetle.RewardDNA);
        Assert.Equal(0.5f, Field(cemetery, "_DamageAmount"));
        Assert.Equal(0.25f, Field(heal, "_HealPercentAmount"));
        Assert.Equal(9f, RemoteSettingsMonster.Link.GetBasicSpeed());

        // A device that writes a decimal comma reads the settings' decimal point all the same.
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // Parses under a culture with a decimal comma. The finally restores the test's culture
        // even if Run throws, and the value list still splits on commas, with element 1 read as
        // 1.25.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { Run("remote Bots_DamageCoefByLevel 1,1.25"); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        Assert.Equal(1.25f, RemoteSettingsMonster.Link.GetBotDamageCoef(1));
        // An empty key gives the defaults, not a single zero limit.
        RemoteSettings.Set("minLimitCoinsForLootbox", "");
        Assert.Equal(new[] { 100, 200, 300 }, RemoteSettingHelper.Link.GetMinCoinsForLootbox());
        NoErrors();
    }
}
