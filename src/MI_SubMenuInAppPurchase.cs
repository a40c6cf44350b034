/*
 * Runs the in-app purchase sub-menu of the store. It shows one tab at a time, previews the stats
 * of the configured skin sets, and grants purchased content to the player. A static Link, set in
 * Awake, exposes the instance. BuySkinSet either asks for confirmation through Dialog when a part
 * is already owned or starts the purchase through IAPManager. GiveIAPSet and GiveIAPStarterPack
 * add skin elements, currency and lootboxes, then refill the store drums. Show, Hide and a started
 * purchase also close the store's other sub-menus while the store is active.
 */
using UnityEngine;
using UnityEngine.UI;
using static Helper;

public class MI_SubMenuInAppPurchase : MonoBehaviour
{
    /// <summary>
    /// A skin set, identified by category, type and index, plus the Text fields that
    /// UpdateSkinImpacts writes.
    /// </summary>
    [System.Serializable]
    public class IAPSets
    {
        public ActiveMonsterSkinElement Identifier;
        public Text[] ImpactParams;
    }

    /// <summary>
    /// Contents granted by GiveIAPStarterPack.
    /// </summary>
    [System.Serializable]
    public class IAPStarterPack
    {
        public ActiveMonsterSkinElement Skin;
        public int DNA;
        public int LVLPoints;
        public int RareLootboxes;
    }

    // Экземпляр класса
    private static MI_SubMenuInAppPurchase instance;

    // IAP менеджер
    public IAP.InAppManager IAPManager;

    // Диалог
    public MI_IAPDialog Dialog;

    // Хранилище вкладок
    public GameObject[] objTabs;

    public IAPSets[] IAPSetsSettings;
    public IAPStarterPack[] IAPStarterPackSettings;

    // Ссылка
    public static MI_SubMenuInAppPurchase Link
    {
        get
        {
            return instance;
        }
        private set
        {
            instance = value;
        }
    }


    /// <summary>
    /// Whichever instance runs Awake last becomes Link.
    /// </summary>
    private void Awake()
    {
        Link = this;
    }

    public void Show(int tabID)
    {
        Debug.Log("2020---MI_SubMenuInAppPurchase---Show");
        // The tab is chosen before the menu is activated.
        ClickOnTab(tabID);
        gameObject.SetActive(true);

        if (MI_Menu.Link.Store.gameObject.activeSelf)
        {
            MI_Menu.Link.Store.HideAllSubMenu();
        }
    }

    public void Hide()
    {
        Debug.Log("2020---MI_SubMenuInAppPurchase---Hide");
        gameObject.SetActive(false);

        if (MI_Menu.Link.Store.gameObject.activeSelf)
        {
            MI_Menu.Link.Store.HideAllSubMenu();
        }
    }


    // Клик по вкладке
    public void ClickOnTab(int tabID)
    {
        Debug.Log("2020---MI_SubMenuInAppPurchase---ClickOnTab");
        // Неправильный ID вкладки
        if (tabID < 0 || tabID >= objTabs.Length)
        {
            return;
        }

        // Деактивировать все вкладки
        for (int i = 0; i < objTabs.Length; i++)
        {
            objTabs[i].SetActive(false);
        }

        // Активировать нужную
        objTabs[tabID].SetActive(true);

        // Скин
        if (tabID == 2)
        {
            // Tab 2 shows the skin sets. Refreshing sets 0 to 2 requires IAPSetsSettings to hold
            // at least three entries.
            UpdateSkinImpacts(0);
            UpdateSkinImpacts(1);
            UpdateSkinImpacts(2);
        }
    }

    // Обновить эффект скина
    public void UpdateSkinImpacts(int setID)
    {
        Debug.Log("2020---MI_SubMenuInAppPurchase---UpdateSkinImpacts");
        // For each part of the set, the stat differences from GetSkinElementDifferenceParams are
        // added per stat into impacts. Only the first three totals are written, so each set's
        // ImpactParams needs three Texts.
        MonsterSkinElement element = new MonsterSkinElement();
        float[] impacts = new float[EnumUtil.GetCountEnumElements<MonsterSkin.ImpactParams>()];

        for (int i = 0; i < EnumUtil.GetCountEnumElements<MonsterSkin.ImpactParams>(); i++)
        {
            element.PartType = (MonsterSkin.eSkinElement)i;
            element.Category = IAPSetsSettings[setID].Identifier.SkinCategory;
            element.Type = IAPSetsSettings[setID].Identifier.SkinType;
            element.Identifier = IAPSetsSettings[setID].Identifier.SkinIndex;

            int[] skinImpacts = MI_Menu.Link.Store.GetSkinElementImpacts(element);

            // Для кождой улучшеннной характеристики
            for (int id = 0; id < impacts.Length; id++)
            {
                // Parts with no impact data add nothing.
                if (skinImpacts != null && skinImpacts.Length >= 1)
                {
                    if (skinImpacts != null)
                    {
                        // получить разницу улучшения
                        float difference = MI_Menu.Link.Store.GetSkinElementDifferenceParams((ImproveParams.ImproveParamTypes)id, skinImpacts[id]);

                        // добавить к характеристикам скина
                        impacts[id] += difference;
                    }
                }
            }
        }

        // Вывод значений характеристик скина
        for (int i = 0; i < 3; i++)
        {
            MI_Menu.Link.Store.UI.FormatSkinParamsImpactText(ref IAPSetsSettings[setID].ImpactParams[i], impacts[i]);
        }
    }


    public void GiveIAPSet(int setID)
    {
        Debug.Log("2020---MI_SubMenuInAppPurchase---GiveIAPSet");
        Player player = MI_Menu.Link.player;
        // Grants every category from 0 up to the set's category and every index from 0 up to the
        // set's index, across all element kinds except the last enum value. For example, category
        // 1 and index 2 give 2x3 combinations per kind. Each grant also raises
        // OnPlayerBoughtSkinElement.
        for (int i = 0; i <= (int)IAPSetsSettings[setID].Identifier.SkinCategory; i++)
        {
            for (int k = 0; k <= IAPSetsSettings[setID].Identifier.SkinIndex; k++)
            {
                for (int j = 0; j < EnumUtil.GetCountEnumElements<MonsterSkin.eSkinElement>() - 1; j++)
                {
                    MonsterSkinElement curSkinElement = PrefabsMonsterSkin.Link.GetElement(
                        (MonsterSkin.eSkinCategory)i,
                        IAPSetsSettings[setID].Identifier.SkinType,
                        (MonsterSkin.eSkinElement)j,
                        k);

                    player.Skin.GiveSkinElement(curSkinElement);
                    DelegatesManager.OnPlayerBoughtSkinElement(curSkinElement);
                }
            }
        }
        MI_Menu.Link.Store.UI.FillDrums(MI_Menu.Link.Store.ActualDrumTab);
    }


    public void GiveIAPStarterPack(int packid)
    {
        Debug.Log("2020---MI_SubMenuInAppPurchase---GiveIAPStarterPack");
        Player player = MI_Menu.Link.player;
        // Same as GiveIAPSet but only for the Organic category. It then adds the pack's DNA and
        // LVLPoints and its rare lootboxes as Type3.
        for (int k = 0; k <= IAPStarterPackSettings[packid].Skin.SkinIndex; k++)
        {
            for (int j = 0; j < EnumUtil.GetCountEnumElements<MonsterSkin.eSkinElement>() - 1; j++)
            {
                MonsterSkinElement curSkinElement = PrefabsMonsterSkin.Link.GetElement(
                    MonsterSkin.eSkinCategory.Organic,
                    IAPStarterPackSettings[packid].Skin.SkinType,
                    (MonsterSkin.eSkinElement)j,
                    k);

                player.Skin.GiveSkinElement(curSkinElement);
                DelegatesManager.OnPlayerBoughtSkinElement(curSkinElement);
            }
        }
        player.PlayerData.AddPlayerDNA(IAPStarterPackSettings[packid].DNA);
        player.PlayerData.AddLVLPoints(IAPStarterPackSettings[packid].LVLPoints);
        player.LootboxData.Give(LootboxManager.eType.Type3, IAPStarterPackSettings[packid].RareLootboxes);
        MI_Menu.Link.Store.UI.FillDrums(MI_Menu.Link.Store.ActualDrumTab);
    }


    // Купить скин-сет
    public void BuySkinSet(int setID)
    {
        Debug.Log("2020---MI_SubMenuInAppPurchase---BuySkinSet");
        // Finds the player by its "Player" tag, unlike the grant methods, which use
        // MI_Menu.Link.player.
        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        bool needShowDialog = false;

        // Checks every element kind, including the last one. Owning any single part is enough to
        // ask for confirmation.
        for (int i = 0; i < EnumUtil.GetCountEnumElements<MonsterSkin.eSkinElement>(); i++)
        {
            if (player.Skin.IsElementBought((MonsterSkin.eSkinElement)i,
                IAPSetsSettings[setID].Identifier.SkinCategory,
                IAPSetsSettings[setID].Identifier.SkinType,
                IAPSetsSettings[setID].Identifier.SkinIndex))
            {
                needShowDialog = true;
            }
        }

        if (needShowDialog)
        {
            // The dialog keeps the set ID for the purchase. Without an owned part, the purchase
            // starts at once with the product ID at [setID, 0] and the menu closes.
            Dialog.PurchaseID = setID;
            Dialog.Show("You already have one or more parts of this set. Do you want to purchase it anyway?", 1, true, true);
        }
        else
        {
            IAPManager.BuyProductID(IAP.InAppManager.pSkinSet[setID, 0]);
            gameObject.SetActive(false);

            if (MI_Menu.Link.Store != null)
            {
                MI_Menu.Link.Store.HideAllSubMenu();
            }
        }
    }
}
