using UnityEngine;
using UnityEngine.SceneManagement;

public class MI_MenuOpenChest : MI_MenuOpenLootbox
{
    public GameObject objChest;
    public Camera SceneCamera;

    private AnimOpenChest AnimatorChest;
    
    public GameObject objAdsButton;
    public GameObject objStoreButton;

    private Player _player;

    private bool isOpened;
    private bool isHasWatchedAds;
    private bool isCanOpenChest;

    private LootboxManager.LootboxPrizes[] ChestPrizes;


    #region Monobehaviour

    private void Awake()
    {
        AnimatorChest = objActionObject.GetComponent<AnimOpenChest>();
        objAdsButton.SetActive(false);
        objStoreButton.SetActive(false);
    }

    void Start()
    {
        txtInformationText.gameObject.SetActive(true);

        ChestPrizes = new LootboxManager.LootboxPrizes[Helper.EnumUtil.GetCountEnumElements<LootboxManager.ePrizeType>()];
        ChestPrizes[(int)LootboxManager.ePrizeType.DNA] = new LootboxManager.LootboxPrizes(1000, 2000);
        ChestPrizes[(int)LootboxManager.ePrizeType.LVLPoints] = new LootboxManager.LootboxPrizes(1, 1);
        ChestPrizes[(int)LootboxManager.ePrizeType.SkinElement] = new LootboxManager.LootboxPrizes(3, 6);
        ChestPrizes[(int)LootboxManager.ePrizeType.Weapon] = new LootboxManager.LootboxPrizes(0, 0);

        HandleRemoteUpdate();
#if !UNITY_EDITOR
            RemoteSettings.Updated += HandleRemoteUpdate;
#endif
    }

    private void OnDestroy()
    {
        RemoteSettings.Updated -= HandleRemoteUpdate;
    }
    #endregion

    void HandleRemoteUpdate()
    {
        int[] prizeRange = Helper.ReadDataFromStringToInt(RemoteSettings.GetString("Chest_PrizesRangeDNA"));
        if (prizeRange.Length >= 2)
        {
            ChestPrizes[(int)LootboxManager.ePrizeType.DNA].SetRange(prizeRange[0], prizeRange[1]);
        }

        prizeRange = Helper.ReadDataFromStringToInt(RemoteSettings.GetString("Chest_PrizesRangeLVLPoints"));
        if (prizeRange.Length >= 2)
        {
            ChestPrizes[(int)LootboxManager.ePrizeType.LVLPoints].SetRange(prizeRange[0], prizeRange[1]);
        }

        prizeRange = Helper.ReadDataFromStringToInt(RemoteSettings.GetString("Chest_PrizesRangeSkinElem"));
        if (prizeRange.Length >= 2)
        {
            ChestPrizes[(int)LootboxManager.ePrizeType.SkinElement].SetRange(prizeRange[0], prizeRange[1]);
        }
    }

    public override void Show()
    {
        this._player = MI_Menu.Link.player;
        gameObject.SetActive(true);
        SceneCamera.gameObject.SetActive(true);
        txtInformationText.gameObject.SetActive(true);
        isOpened = false;
        AnimatorChest.AnimationResetToDefault();
        isHasWatchedAds = false;
        if (DailyRewardController.Instance.CanRewardNow())
        {
            isCanOpenChest = true;
        }
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
        SceneCamera.gameObject.SetActive(false);
        if (data != null)
        {
            data.GivePrizeAheadOfTime();
        }
    }

    public void GivePrize()
    {
        if (PlayerPrefs.GetInt("LootboxPrize_Type") > Helper.EnumUtil.GetCountEnumElements<LootboxManager.ePrizeType>())
        {
            return;
        }
        LootboxManager.ePrizeType type = (LootboxManager.ePrizeType)PlayerPrefs.GetInt("LootboxPrize_Type");
        int prizeValue = PlayerPrefs.GetInt("LootboxPrize_Value");
        if (prizeValue == -1)
        {
            return;
        }
        switch (type)
        {
            case LootboxManager.ePrizeType.DNA:
                _player.PlayerData.AddPlayerDNA(prizeValue);
                break;
            case LootboxManager.ePrizeType.LVLPoints:
                _player.PlayerData.AddLVLPoints(prizeValue);
                break;
            case LootboxManager.ePrizeType.SkinElement:
                MonsterSkin.eSkinElement elem = LootboxManager.Link.GetActualSkinPart();
                ActiveMonsterSkinElement element = LootboxManager.Link.GetActualPrizeSkinElement();
                _player.LootboxData.AddSkinElementDiscount(elem, element, prizeValue);
                LootboxManager.Link.ResetActualPrizeSkinElement();
                break;
            case LootboxManager.ePrizeType.Weapon:
                Weapons.WeaponType weapon = LootboxManager.Link.GetActualPrizeWeapon();
                _player.LootboxData.AddWeaponDiscount(weapon, prizeValue);
                LootboxManager.Link.ResetActualPrizeWeapon();
                break;
        }
        ResetPrizeValue();
    }

    #region ads
    public void ClickOnButtonRewardMoreChest()
    {
        if (Application.isEditor)
        {
            adsRewardChestForAds();
        }
        else
        {
            AdsManager.Instance.ShowRewardedVideo(adsRewardChestForAds);
        }

        objAdsButton.SetActive(false);
        objStoreButton.SetActive(false);
    }

    public void ClickOnButtonBackToStore()
    {
        MI_Menu.Link.Store.Show();
        MI_Menu.Link.Store.ShowSkinPanelTab((int)MI_MenuStore.eDrumTab.Hats);
        MI_Menu.Link.OpenChest.Hide();
        AudioManager.Link.playButtonClick();
    }

    public void adsRewardChestForAds()
    {
        isCanOpenChest = true;
        ResetChestStatus();
    }
    #endregion

    #region Chest

    public void TapToChest()
    {
        if (isOpened)
        {
            return;
        }
        if (!isCanOpenChest)
        {
            return;
        }
        GeneratePrize();
        DailyRewardController.Instance.ResetNextRewardTime();
        AnimatorChest.AnimationMoveChest();
        txtInformationText.gameObject.SetActive(false);
        if (DelegatesManager.OnPlayerOpenedBonusChest != null)
        {
            DelegatesManager.OnPlayerOpenedBonusChest();
        }
        isOpened = true;
    }

    private void GeneratePrize()
    {
        int prizeRoll = Random.Range(0, 101); //rolle to give skin element
        GeneratedSkinElement genElement = MonsterSkin.GenerateRandomSkinElement();
        ActiveMonsterSkinElement generatedSkinElement = genElement.element;
        MonsterSkin.eSkinElement partType = genElement.partType;

        if (prizeRoll < 70 || (prizeRoll < 90 && generatedSkinElement == null))
        {
            PlayerPrefs.SetInt("LootboxPrize_Type", (int)LootboxManager.ePrizeType.DNA);
            PlayerPrefs.SetInt("LootboxPrize_Value", ChestPrizes[(int)LootboxManager.ePrizeType.DNA].GetRandomValue());
        }
        else if (prizeRoll < 90)
        {
            PlayerPrefs.SetInt("LootboxPrize_Type", (int)LootboxManager.ePrizeType.SkinElement);
            PlayerPrefs.SetInt("LootboxPrize_Value", ChestPrizes[(int)LootboxManager.ePrizeType.SkinElement].GetRandomValue());
           
            LootboxManager.Link.SetActualPrizeSkinElement(partType, generatedSkinElement);
        }
        else
        {
            PlayerPrefs.SetInt("LootboxPrize_Type", (int)LootboxManager.ePrizeType.LVLPoints);
            PlayerPrefs.SetInt("LootboxPrize_Value", ChestPrizes[(int)LootboxManager.ePrizeType.LVLPoints].GetRandomValue());
        }

        UpdateCardInfo();
    }

    public void ResetPrizeValue()
    {
        PlayerPrefs.SetInt("LootboxPrize_Value", -1);
        PlayerPrefs.DeleteKey("LootboxPrize_Type");
    }

    public override void OnPrizeCardShowed()
    {      
        // The Android activity is there only on an Android player.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call<string>("showChap", 0);
                }
            }
        }

        GivePrize();

        if (!isHasWatchedAds)
        {
            if (AdsManager.Instance != null || Application.isEditor)
            {
                objAdsButton.SetActive(true);
            }
            else
            {
                objStoreButton.SetActive(true);
            }
            isHasWatchedAds = true;
        }
        else
        {
            objStoreButton.SetActive(true);
        }
    }

    private void ResetChestStatus()
    {
        txtInformationText.gameObject.SetActive(true);
        AnimatorChest.AnimationResetToDefault();
        isOpened = false;
    }
    #endregion
}
