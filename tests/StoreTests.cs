/*
 * Drives the store screens through scripted taps and checks the results in PlayerPrefs, the screen
 * text and the log. Each test first seeds PlayerPrefs with currency, discount cards or owned
 * items, then opens the store with OpenStore, which must come before any tap on the store. Ask
 * pairs a slot tap with the buy button and returns the dialog that follows, so that dialog's OK or
 * Cancel is tapped next. Purchases get the unpaid answer unless CompleteNextPurchase is called
 * just before the tap that starts the billing.
 */
using UnityEngine;
using Xunit;

// The store (skins, weapons and abilities, stat upgrades, not enough money, in-app purchases).
public class StoreTests : HostTest
{
    void OpenStore(int tab)
    {
        // The int is cast to MI_MenuStore.eDrumTab so the tab button's name comes from the enum
        // name. An int with no matching member prints as a number, and the tap then finds no
        // button.
        Run("frames 2", "tap TapMonster", "tap Tab" + (MI_MenuStore.eDrumTab)tab);
    }

    // Taps a drum's element and the BUY/USE/PLAY button; returns the screen after it.
    string Ask(string drum, int index)
    {
        // The first tap selects the element, and the second tap acts on whatever is selected.
        Run("tap " + drum + "Slot" + index, "tap ButBuyOrPlay");
        return Screen();
    }

    [Fact]
    public void SkinPartTriedOnBoughtAndWorn()
    {
        // Exactly the element's price, so the purchase leaves 0 DNA.
        PlayerPrefs.SetInt("Data_DNA", 1000);
        OpenStore(0);
        // Only the page in view (Body) takes taps.
        Run("tap ForeLimbsDrumSlot1");
        Assert.Contains("button ForeLimbsDrumSlot1 is not showing", Log.ToString());
        Run("tap BodyDrumSlot1");
        string tried = Screen();
        Assert.Contains("ButBuyOrPlayText: BUY", tried);
        Assert.Contains("ParamHealthImpact: +20", tried);

        // A second tap on the selected element keeps it selected.
        Assert.Contains("buy this element for <color=#0180b5cc>1000</color>", Ask("BodyDrum", 1));
        Run("tap StoreDialogOK");

        string after = Screen();
        Assert.Equal(0, PlayerPrefs.GetInt("Data_DNA"));
        Assert.Equal(1, PlayerPrefs.GetInt("Skin_Bought_Body_Organic_Type1_1"));
        Assert.Equal("0,0,1", PlayerPrefs.GetString("Skin_Worn_Body"));
        Assert.Contains("ButBuyOrPlayText: PLAY", after);
        // After wearing the part with its +20 impact the health is 120, which puts the base at
        // 100.
        Assert.Contains("ParamHealth: 120", after);
        // Buying element 1 unlocks element 2.
        Assert.DoesNotContain("BodyDrumSlot2Locked", after);
        NoErrors();
    }

    // The arrows turn the skin pages; the store opens again on the Body page, its dot and arrows in step.
    [Fact]
    public void SkinPagesTurnAndReopenOnTheBody()
    {
        OpenStore(0);
        // Prev from the Body page lands on the ForeLimbs page, which is the first page because its
        // Prev arrow is hidden.
        Run("tap SkinPagePrev", "tap ForeLimbsDrumSlot1");
        string fore = Screen();
        Assert.Contains("ParamDamageImpact: +0.5", fore);
        Assert.DoesNotContain("button BodyDrumSlot1", fore);
        Assert.DoesNotContain("button SkinPagePrev", fore);

        // Leaving the store and tapping the monster again reopens the store on the Body page.
        Run("tap ButStoreBack", "tap TapMonster");
        string again = Screen();
        Assert.Contains("button BodyDrumSlot1", again);
        Assert.Contains("image SkinPageDot1: DotActive", again);
        Assert.Contains("button SkinPagePrev", again);
        NoErrors();
    }

    [Fact]
    public void WeaponAndAbilityBoughtAndSelected()
    {
        // Weapon 1 costs 1500 and the ability 3000, so 4500 covers both exactly. The two cards
        // apply only to weapon 2.
        PlayerPrefs.SetInt("Data_DNA", 4500);
        PlayerPrefs.SetInt("WeaponDiscount_0_2", 2);
        OpenStore(1);
        Run("tap WeaponsDrumSlot1");
        Assert.Contains("ParamDamageImpact: +0.5", Screen());
        Run("tap ButBuyOrPlay", "tap StoreDialogOK");
        Assert.Equal(3000, PlayerPrefs.GetInt("Data_DNA"));
        Assert.Equal("0,1", PlayerPrefs.GetString("Weapon_Selected"));
        // Damage goes from a base of 10 plus the weapon's 0.5 to 10.5.
        Assert.Contains("ParamDamage: 10.5", Screen());

        Run("tap TabAbilities", "tap AbilitiesDrumSlot1");
        Assert.Contains("AbilityDescription: Strengthening", Screen());
        Ask("AbilitiesDrum", 1);
        // Tapping the slot again after buying makes the ability the selected one.
        Run("tap StoreDialogOK", "tap AbilitiesDrumSlot1");
        Assert.Equal(0, PlayerPrefs.GetInt("Data_DNA"));
        Assert.Equal(1, PlayerPrefs.GetInt("AbilityStatus_1"));
        Assert.Equal((int)Abilities.eType.Strengthening, PlayerPrefs.GetInt("AbilitySelected"));
        Assert.Contains("ButBuyOrPlayText: PLAY", Screen());

        // Short of DNA, the weapon's shortfall menu asks the discounted price.
        Run("tap TabWeapons");
        // Two cards at 10% each on a price of 3000 ask 2400. With 0 DNA left, the shortfall menu
        // opens instead of the buy dialog.
        Assert.Contains("NoEnoughMoneyCost: 2400 ", Ask("WeaponsDrum", 2));
        NoErrors();
    }

    [Fact]
    public void StatLevelBoughtWithLevelPoints()
    {
        // One level point pays for exactly one improvement, so none is left afterwards.
        PlayerPrefs.SetInt("Data_LVLPoints", 1);
        OpenStore(0);
        Run("tap ButImproveDamage");
        Assert.Contains("improve <color=#0180b5cc>Damage</color> by <color=#0180b5cc>1", Screen());
        Run("tap StoreDialogOK");
        Assert.Equal(0, PlayerPrefs.GetInt("Data_LVLPoints"));
        Assert.Equal(1, PlayerPrefs.GetInt("ImproveParam_Damage"));
        // One improvement level adds 1 to the base damage of 10.
        Assert.Contains("ParamDamage: 11", Screen());
        NoErrors();
    }

    [Fact]
    public void NotEnoughMoneyOffersVideoAndPurchases()
    {
        // No level points are set, so the improvement opens the shortfall menu priced in level
        // points.
        OpenStore(0);
        Run("tap ButImproveHealth");
        string menu = Screen();
        Assert.Contains("NoEnoughMoneyCost: 1 <sprite name=LVLIcon>", menu);
        Assert.Contains("(Get 1 <sprite name=LVLIcon>)", menu);
        // The video grants the missing point and closes the menu.
        Run("tap ButWatchVideo");
        Assert.Equal(1, PlayerPrefs.GetInt("Data_LVLPoints"));
        Assert.DoesNotContain("NoEnoughMoneyCost", Screen());

        // With 0 DNA the body element opens the shortfall menu, and ButPurchase there leads to the
        // in-app shop.
        Ask("BodyDrum", 1);
        Run("tap ButPurchase");
        string shop = Screen();
        Assert.Contains("Product_pur_money_5000", shop);
        Assert.DoesNotContain("NoEnoughMoneyCost", shop);
        NoErrors();
    }

    [Fact]
    public void InAppPurchaseMenuAnswersUnpaid()
    {
        OpenStore(0);
        Run("tap ButPurchases", "tap ButIAPTab2");
        string sets = Screen();
        Assert.Contains("Set0Health: +20", sets);
        Assert.Contains("Set1Damage: +1", sets);

        // No CompleteNextPurchase is queued, so the answer is unpaid and the set grants nothing.
        Run("tap Product_pur_skinset1");
        Assert.Contains("[IAP] pur_skinset1: not paid", Log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Skin_Bought_Body_Organic_Type1_1"));
        // The grants follow a paid answer only: no tap reaches them.
        Run("tap InAppPurchase MI_SubMenuInAppPurchase.GiveIAPStarterPack 0");
        Assert.Equal(0, PlayerPrefs.GetInt("Data_DNA") + PlayerPrefs.GetInt("Data_LVLPoints"));

        // A part of set 2 owned: the dialog asks first; its OK goes on to the billing.
        PlayerPrefs.SetInt("Skin_Bought_Body_Organic_Type1_2", 1);
        Run("frames 61", "tap ButPurchases", "tap ButIAPTab2", "tap Product_pur_skinset2");
        Assert.Contains("You already have one or more parts", Screen());
        // Queued before the OK tap, because only OK starts the billing that takes this paid
        // answer.
        UnityEngine.Purchasing.UnityPurchasing.CompleteNextPurchase();
        Run("tap IAPDialogOK");
        Assert.Contains("[IAP] pur_skinset2: paid", Log.ToString());
        // The paid set grants its other parts, such as the HindLimbs part.
        Assert.Equal(1, PlayerPrefs.GetInt("Skin_Bought_HindLimbs_Organic_Type1_2"));
        NoErrors();
    }

    // Element 2 waits for element 1; the first (start kit, free weapon view, free ability) counts
    // as owned even when another one is worn.
    [Theory]
    [InlineData(0, "BodyDrum", "This item is not available")]
    [InlineData(1, "WeaponsDrum", "This gun is not available")]
    [InlineData(4, "AbilitiesDrum", "This ability is not available")]
    public void ElementIsAvailableOnlyAfterEarlierOnes(int tab, string drum, string notice)
    {
        // Plenty of DNA, so only the ordering rule can refuse element 2.
        PlayerPrefs.SetInt("Data_DNA", 99999);
        OpenStore(tab);
        Assert.Contains(notice, Ask(drum, 2));

        // Cancel closes the notice before element 1 is bought.
        Run("tap StoreDialogCancel");
        Assert.Contains("Do you really want to buy", Ask(drum, 1));
        Run("tap StoreDialogOK");
        // Once element 1 is owned, element 2 reaches the buy dialog.
        Assert.Contains("Do you really want to buy", Ask(drum, 2));
        NoErrors();
    }

    // Loot-box cards take 10% each off the price asked and the price paid; the DNA in hand
    // need only cover the discounted price.
    [Theory]
    [InlineData(0, "BodyDrum", 700, 700, "Skin_Bought_Body_Organic_Type1_1")]
    [InlineData(1, "WeaponsDrum", 1200, 1050, "Weapon_MeleeWeapon_1")]
    public void DiscountCardsLowerThePrice(int tab, string drum, int dna, int price, string owned)
    {
        // Three cards give -30%. Body: 1000 becomes 700, and 700 DNA leaves 0. Weapon: 1500
        // becomes 1050, and 1200 DNA leaves 150 even though it is under the full 1500.
        PlayerPrefs.SetInt("Data_DNA", dna);
        if (tab == 0)
            PlayerPrefs.SetInt("SkinDiscount_Body_Organic_Type1_1", 3);
        else
            PlayerPrefs.SetInt("WeaponDiscount_0_1", 3);
        OpenStore(tab);
        Assert.Contains(drum + "Slot1Discount: -30%", Screen());
        Assert.Contains("<color=#0180b5cc>" + price + "</color>", Ask(drum, 1));
        Run("tap StoreDialogOK");
        Assert.Equal(dna - price, PlayerPrefs.GetInt("Data_DNA"));
        Assert.Equal(1, PlayerPrefs.GetInt(owned));
        NoErrors();
    }

    // Short of money: the sub-menu shows the price in the right currency; nothing is bought.
    [Theory]
    [InlineData(0, "BodyDrum", 1, "1000 <sprite name=DNAIcon>")]
    [InlineData(1, "WeaponsDrum", 1, "1500 <sprite name=DNAIcon>")]
    [InlineData(4, "AbilitiesDrum", 1, "3000 <sprite name=DNAIcon>")]
    [InlineData(0, null, 0, "1 <sprite name=LVLIcon>")]
    public void NotEnoughMoneyShowsTheShortfallMenu(int tab, string drum, int index, string cost)
    {
        // 999 DNA is one short of the cheapest price listed here, and no level points are set.
        PlayerPrefs.SetInt("Data_DNA", 999);
        OpenStore(tab);
        // The row with a null drum checks the level-point improvement instead. Its index is
        // unused.
        string screen = drum == null ? null : Ask(drum, index);
        if (drum == null)
        {
            Run("tap ButImproveHealth");
            screen = Screen();
        }
        Assert.Contains("NoEnoughMoneyCost: " + cost, screen);
        Assert.DoesNotContain("Do you really want", screen);
        // The shortfall menu leaves the DNA untouched.
        Assert.Equal(999, PlayerPrefs.GetInt("Data_DNA"));
        NoErrors();
    }

    // The level-points video waits GameConstants.AdsRewardLimitTime minutes; the DNA video does not.
    [Fact]
    public void LevelPointsVideoHasACooldown()
    {
        OpenStore(0);
        Ask("BodyDrum", 1);
        Run("tap ButWatchVideo");
        Ask("BodyDrum", 1);
        Run("tap ButWatchVideo");
        // Both DNA videos paid out one after the other, so they have no wait.
        Assert.Equal(1000, PlayerPrefs.GetInt("Data_DNA"));

        // The first improve and video earn a point, the second improve and OK spend it, and the
        // third improve opens the shortfall menu with the wait shown.
        Run("tap ButImproveHealth", "tap ButWatchVideo",
            "tap ButImproveHealth", "tap StoreDialogOK",
            "tap ButImproveHealth");
        Assert.Contains("not available <color=#009000>30</color> min", Screen());
        Run("tap ButWatchVideo");
        // During the wait the level-point video grants nothing.
        Assert.Equal(0, PlayerPrefs.GetInt("Data_LVLPoints"));

        // The stored limit is moved one second past the wait (the minutes times 60 gives seconds),
        // so the next video pays.
        PlayerPrefs.SetInt("Ads_LimitUnixTimeLVL", TimeManager.GetUnixTime() - GameConstants.AdsRewardLimitTime * 60 - 1);
        Run("tap ButImproveHealth", "tap ButWatchVideo");
        Assert.Equal(1, PlayerPrefs.GetInt("Data_LVLPoints"));
        NoErrors();
    }

    // ProcessPurchase's grants: an unpaid answer grants nothing, a paid one grants the product.
    [Theory]
    [InlineData(1, "pur_money_5000", "Data_DNA", 5000)]
    [InlineData(1, "pur_money_25000", "Data_DNA", 25000)]
    [InlineData(1, "pur_specmoney_5", "Data_LVLPoints", 5)]
    [InlineData(1, "pur_specmoney_25", "Data_LVLPoints", 25)]
    [InlineData(0, "pur_rarelb_5", "CountLootbox_2", 5)]
    [InlineData(0, "pur_rarelb_25", "CountLootbox_2", 25)]
    [InlineData(0, "pur_differentlb_15", "CountLootbox_0", 5)]
    [InlineData(0, "pur_differentlb_75", "CountLootbox_1", 25)]
    [InlineData(1, "pur_no_ads", "Data_NoAds", 315)]
    [InlineData(2, "pur_skinset3", "Skin_Bought_HindLimbs_Organic_Type1_2", 1)]
    [InlineData(3, "pur_starterpack1", "Data_LVLPoints", 5)]
    public void PaidPurchaseGrantsItsProduct(int tab, string product, string key, int value)
    {
        // The first column picks the in-app tab, and the product's button lies on that tab.
        OpenStore(0);
        string[] buy = { "tap ButPurchases", "tap ButIAPTab" + tab, "tap Product_" + product };
        Run(buy);
        // The first attempt gets the unpaid answer and grants nothing.
        Assert.Equal(0, PlayerPrefs.GetInt(key));

        // The paid answer is queued before the same taps are repeated, after 61 frames.
        UnityEngine.Purchasing.UnityPurchasing.CompleteNextPurchase();
        Run("frames 61");
        Run(buy);
        Assert.Equal(value, PlayerPrefs.GetInt(key));
        // Besides its 5 level points, the starter pack also grants 5000 DNA and 2 of
        // CountLootbox_2.
        if (product == "pur_starterpack1")
            Assert.Equal(new[] { 5000, 2 }, new[] { PlayerPrefs.GetInt("Data_DNA"), PlayerPrefs.GetInt("CountLootbox_2") });
        NoErrors();
    }
}
