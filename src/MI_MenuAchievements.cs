/*
 * Builds and maintains the achievements and lootbox screen. Start finds the tagged Player and
 * spawns one list item per achievement. It fills each item's text, progress bar, backgrounds and
 * award icon from the player's AchievementData, then orders the list. Items sit in
 * AchievementItems at the index of their Achievement.eType value, and every Update method relies
 * on that. While the object is enabled, DelegatesManager events refresh single items and re-sort;
 * Show refreshes everything, since events fired while hidden are not received.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MI_MenuAchievements : MonoBehaviour, IMenu
{
    #region Variables
    public Camera LootboxCamera;
    public MI_AchievementsInfoDialog InfoDialog;

    public GameObject PrefabAchievementItem;
    public Transform trsAchievementsListContent;

    public Sprite[] sprProgressBar;

    public Sprite sprBackAchievementNormal;
    public Sprite sprBackAchievementFinal;

    public Sprite[] sprIconBack;

    [Header("Lootboxes")]
    public Text[] txtLootboxCount;

    /// <summary>
    /// Set in Start and null until then, which Show checks before refreshing achievements.
    /// </summary>
    private Player _player;
    /// <summary>
    /// Indexed by (int)Achievement.eType; filled in enum order by CreateUIAchievementsList and only
    /// ever added to.
    /// </summary>
    private List<UIAchievementsItem> AchievementItems = new List<UIAchievementsItem>();
    #endregion

    private void Start()
    {
        Debug.Log("2020----MI_MenuAchievements");
        // Throws if no object is tagged Player. The achievement Update methods below use _player
        // without a null check, so they need this to have run.
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        CreateUIAchievementsList();
        UpdateAllLootboxCountText();
    }

    #region Achievement
    private void CreateUIAchievementsList()
    {
        Debug.Log("2020----CreateUIAchievementsList");
        // The loop index is used both as the Achievements index and as the eType value, so
        // Achievements must be ordered by type.
        for (int i = 0; i < AchievementsManager.Link.Achievements.Count; i++)
        {
            var objAchiev = Instantiate(PrefabAchievementItem, Vector3.zero, Quaternion.identity, trsAchievementsListContent);
            objAchiev.transform.localPosition = Vector3.zero;
            UIAchievementsItem Item = objAchiev.GetComponent<UIAchievementsItem>();
            Item.txtName.text = AchievementsManager.Link.GetName((Achievement.eType)i);
            Item.imgIcon.sprite = AchievementsManager.Link.GetIcon((Achievement.eType)i);
            Item.AchievType = (Achievement.eType)i;
            // Added before the Update calls, which look the item up by the achievement's Name;
            // they find the item just added only while Achievements[i].Name equals (eType)i.
            AchievementItems.Add(Item);
            UpdateAchievementDescription(AchievementsManager.Link.Achievements[i].Name);
            UpdateAchievementProgress(AchievementsManager.Link.Achievements[i].Name);
            UpdateAchievementBackground(AchievementsManager.Link.Achievements[i].Name);
            UpdateAchievementIconBackground(AchievementsManager.Link.Achievements[i].Name);
            UpdateAchievementAwardIcon(AchievementsManager.Link.Achievements[i].Name);
        }
        // Sorted once, after all items exist, because SetOrderPosition can move any item.
        SortingAchievements();
    }

    private void UpdateAllLootboxCountText()
    {
        Debug.Log("2020----UpdateAllLootboxCountText");
        // Text slot i shows the count for lootbox type i; null slots are skipped inside.
        for (int i = 0; i < txtLootboxCount.Length; i++)
        {
            UpdateLootboxCountText((LootboxManager.eType)i);
        }
    }

    private void UpdateLootboxCountText(LootboxManager.eType type)
    {
        Debug.Log("2020----UpdateLootboxCountText");
        if (txtLootboxCount[(int)type] == null)
        {
            return;
        }

        // Guarded because Show calls this and can run before Start has set _player.
        if (_player == null || _player.LootboxData == null)
        {
            return;
        }

        txtLootboxCount[(int)type].text = _player.LootboxData.GetCountLootBox(type).ToString();
    }

    public void UpdateAchievementIconBackground(Achievement.eType Achiev)
    {
        Debug.Log("2020----UpdateAchievementIconBackground");
        UIAchievementsItem tmpItem = AchievementItems[(int)Achiev];
        AchievementStatus status = _player.AchievementData.GetAchievementStatus(Achiev);
        // A level inside the sprite array picks the matching sprite. A level of exactly 5 past the
        // end reuses index 4, and any other out-of-range level leaves the sprite unchanged.
        // Example: with five sprites, levels 0 to 4 map directly and level 5 uses sprIconBack[4].
        if (status.GetActualLevel() < sprIconBack.Length)
        {
            tmpItem.imgBackIcon.sprite = sprIconBack[status.GetActualLevel()];
        }
        else
        {
            if (status.GetActualLevel() == 5)
            {
                tmpItem.imgBackIcon.sprite = sprIconBack[4];
            }
        }
    }

    public void UpdateAchievementBackground(Achievement.eType Achiev)
    {
        Debug.Log("2020----UpdateAchievementBackground");
        UIAchievementsItem tmpItem = AchievementItems[(int)Achiev];
        // The final background needs the last level (GetMaxLevel() - 1) received with its bonus
        // grabbed; a received but unclaimed last level keeps the normal background.
        if (_player.AchievementData.GetAchievementStatus(Achiev).GetReceivedStatus(AchievementsManager.Link.Achievements[(int)Achiev].GetMaxLevel() - 1) == AchievementStatus.ReceivedStatus.ReceivedAndGrabbedBonus)
        {
            tmpItem.imgBackAchiev.sprite = sprBackAchievementFinal;
        }
        else
        {
            tmpItem.imgBackAchiev.sprite = sprBackAchievementNormal;
        }
    }

    public void UpdateAchievementDescription(Achievement.eType Achiev)
    {
        Debug.Log("2020----UpdateAchievementDescription");
        AchievementStatus status = _player.AchievementData.GetAchievementStatus(Achiev);
        // Starts from the text for the next level to reach, and is replaced once the last
        // LevelValue entry is received.
        string description = AchievementsManager.Link.GetDescription(Achiev, _player.AchievementData.GetNextAchievementLevel(Achiev));
        if (status.IsAlreadyReceived(Achiev, AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count - 1))
        {
            description = "You have reached all the goals here!";
        }
        AchievementItems[(int)Achiev].txtDescription.text = description;
    }

    public void UpdateAchievementProgress(Achievement.eType Achiev)
    {
        Debug.Log("2020----UpdateAchievementProgress");
        List<Image> progressImages = AchievementItems[(int)Achiev].imgProgressItems;
        // One bar segment per level: each is shown, then filled (sprProgressBar[1]) if that level
        // is received or left empty ([0]). imgProgressItems needs at least LevelValue.Count
        // images; any beyond that are not touched.
        for (int i = 0; i < AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count; i++)
        {
            progressImages[i].gameObject.SetActive(true);
            if (_player.AchievementData.GetAchievementStatus(Achiev).IsAlreadyReceived(Achiev, i))
            {
                progressImages[i].sprite = sprProgressBar[1];
            }
            else
            {
                progressImages[i].sprite = sprProgressBar[0];
            }
        }
    }

    public void UpdateAchievementAwardIcon(Achievement.eType Achiev)
    {
        Debug.Log("2020----UpdateAchievementAwardIcon");
        UIAchievementsItem tmpItem = AchievementItems[(int)Achiev];
        AchievementStatus tmpStatus = _player.AchievementData.GetAchievementStatus(Achiev);
        int level = tmpStatus.GetActualLevel();
        // Level 5 with that level's bonus grabbed shows an empty award and hides the pick-up
        // label.
        if (level == 5 && tmpStatus.GetReceivedStatus(level - 1) == AchievementStatus.ReceivedStatus.ReceivedAndGrabbedBonus)
        {
            tmpItem.imgAward.sprite = LootboxManager.Link.sprEmpty;
            tmpItem.txtPickUp.gameObject.SetActive(false);
        }
        else
        {
            // Level 0 shows the first lootbox sprite at half alpha.
            if (level == 0)
            {
                tmpItem.imgAward.sprite = LootboxManager.Link.sprLootbox[0];
                tmpItem.imgAward.color = new Color(1, 1, 1, 0.5f);
                tmpItem.txtPickUp.gameObject.SetActive(false);
            }
            else
            {
                // If the reward for level - 1 is received but not grabbed, that lootbox is opaque
                // with the pick-up label shown; otherwise the next level's lootbox is shown faded.
                // Example: at level 2, index 1 Received shows GetLootboxLevelForAchievement(1); if
                // it was already grabbed, GetLootboxLevelForAchievement(2) is shown at half alpha.
                if (tmpStatus.GetReceivedStatus(level - 1) == AchievementStatus.ReceivedStatus.Received)
                {
                    LootboxManager.eType lType = LootboxManager.Link.GetLootboxLevelForAchievement(level - 1);
                    tmpItem.imgAward.sprite = LootboxManager.Link.sprLootbox[(int)lType];
                    tmpItem.imgAward.color = new Color(1, 1, 1, 1);
                    tmpItem.txtPickUp.gameObject.SetActive(true);
                }
                else
                {
                    LootboxManager.eType lType = LootboxManager.Link.GetLootboxLevelForAchievement(level);
                    tmpItem.imgAward.sprite = LootboxManager.Link.sprLootbox[(int)lType];
                    tmpItem.imgAward.color = new Color(1, 1, 1, 0.5f);
                    tmpItem.txtPickUp.gameObject.SetActive(false);
                }
            }
        }
    }

    public void SortingAchievements()
    {
        Debug.Log("2020----SortingAchievements");
        // Counts the items already sent to the end, so later items shift up by that many. Example:
        // types 0, 1 and 2, where 0 is fully claimed and the others have nothing received: 0 goes
        // last (offset 1), 1 goes to index 0 and 2 to index 1.
        int offset = 0;
        foreach (var achievement in _player.AchievementData.Achievement)
        {
            AchievementStatus tmpStatus = _player.AchievementData.GetAchievementStatus(achievement.Name);
            for (int i = 0; i < AchievementsManager.Link.Achievements[(int)tmpStatus.Name].LevelValue.Count; i++)
            {
                // Any level received but unclaimed moves the item to the top and stops checking
                // it.
                if (tmpStatus.GetReceivedStatus(i) == AchievementStatus.ReceivedStatus.Received)
                {
                    SetOrderPosition(tmpStatus.Name, -1);
                    break;
                }
                else if (tmpStatus.GetReceivedStatus(i) == AchievementStatus.ReceivedStatus.ReceivedAndGrabbedBonus
                    && i + 1 == AchievementsManager.Link.Achievements[(int)tmpStatus.Name].GetMaxLevel())
                {
                    // Reached only for the last level, received and grabbed.
                    SetOrderPosition(tmpStatus.Name, 999);
                    offset++;
                    break;
                }
                else
                {
                    // Otherwise the item goes to its enum position minus offset. This repeats with
                    // the same value for each level checked, and a later level can still send the
                    // item to the top.
                    SetOrderPosition(tmpStatus.Name, (int)tmpStatus.Name - offset);
                }
            }
        }
    }

    /// <summary>
    /// -1 and 999 are sentinels for first and last; any other value is used as a sibling index.
    /// </summary>
    public void SetOrderPosition(Achievement.eType Achiev, int position)
    {
        Debug.Log("2020----SetOrderPosition");
        if (position == -1)
        {
            AchievementItems[(int)Achiev].gameObject.transform.SetAsFirstSibling();
        }
        else if (position == 999)
        {
            AchievementItems[(int)Achiev].gameObject.transform.SetAsLastSibling();
        }
        else
        {
            AchievementItems[(int)Achiev].gameObject.transform.SetSiblingIndex(position);
        }
    }

    private void OnPlayerReceivedAchievement(Achievement.eType Achiev, int level)
    {
        Debug.Log("2020----OnPlayerReceivedAchievement");
        // Refreshes all parts of the item but its background, then re-sorts, since a newly
        // received level can move the item to the top.
        UpdateAchievementDescription(Achiev);
        UpdateAchievementProgress(Achiev);
        UpdateAchievementIconBackground(Achiev);
        UpdateAchievementAwardIcon(Achiev);
        SortingAchievements();
    }

    private void OnAchievementDataChanged(Achievement.eType Achiev)
    {
        Debug.Log("2020----OnAchievementDataChanged");
        // Calls the Android activity's showChap method through JNI; the activity is there only on
        // an Android player.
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
        // Re-sorts and refreshes the parts that depend on whether a bonus was grabbed: the final
        // background and the award icon.
        SortingAchievements();
        UpdateAchievementBackground(Achiev);
        UpdateAchievementAwardIcon(Achiev);
    }

    private void UpdateAllAchievementsData()
    {
        Debug.Log("2020----UpdateAllAchievementsData");
        // Loops over the enum count, not Achievements.Count, so AchievementItems needs one item
        // per enum value.
        for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<Achievement.eType>(); i++)
        {
            UpdateAchievementDescription((Achievement.eType)i);
            UpdateAchievementProgress((Achievement.eType)i);
            UpdateAchievementIconBackground((Achievement.eType)i);
            UpdateAchievementAwardIcon((Achievement.eType)i);
            UpdateAchievementBackground((Achievement.eType)i);
            UpdateAchievementAwardIcon((Achievement.eType)i);
        }
        SortingAchievements();
    }
    #endregion

    #region LootBoxMenu
    public void ClickOnLootboxButton(int lootboxID)
    {
        Debug.Log("2020----ClickOnLootboxButton");
        // lootboxID is cast to LootboxManager.eType. With none of that type left, the info dialog
        // explains and this menu stays open.
        if (_player.LootboxData.GetCountLootBox((LootboxManager.eType)lootboxID) < 1)
        {
            InfoDialog.Show("You don't have such loot boxes any more.\nIf you want to get more loot boxes, complete new tasks or purchase them in the shop", 0, true, false);
            return;
        }
        // Hiding disables this object, which also detaches the event handlers, before the lootbox
        // menu opens.
        Hide();
        MI_Menu.Link.OpenLootbox.SetOpenLootboxType(lootboxID);
        MI_Menu.Link.OpenLootbox.Show();
    }
    #endregion

    public void Show()
    {
        Debug.Log("2020----Show");
        gameObject.SetActive(true);
        LootboxCamera.gameObject.SetActive(true);
        UpdateAllLootboxCountText();
        // On a first Show, _player is still null because Start has not run yet; Start then builds
        // and fills the list itself.
        if (_player != null)
        {
            UpdateAllAchievementsData();
        }
    }

    public void Hide()
    {
        Debug.Log("2020----Hide");
        gameObject.SetActive(false);
        LootboxCamera.gameObject.SetActive(false);
    }

    #region Subscribe methods
    /// <summary>
    /// Handlers are attached only while enabled; OnDisable removes the same three, so a hidden menu
    /// gets no calls.
    /// </summary>
    private void OnEnable()
    {
        Debug.Log("2020----OnEnable");
        DelegatesManager.OnPlayerReceivedAchievement += OnPlayerReceivedAchievement;
        DelegatesManager.OnAchievementDataChanged += OnAchievementDataChanged;
        DelegatesManager.OnLootboxIconPulsed += UpdateAllLootboxCountText;
    }

    private void OnDisable()
    {
        Debug.Log("2020----OnDisable");
        DelegatesManager.OnPlayerReceivedAchievement -= OnPlayerReceivedAchievement;
        DelegatesManager.OnAchievementDataChanged -= OnAchievementDataChanged;
        DelegatesManager.OnLootboxIconPulsed -= UpdateAllLootboxCountText;
    }
    #endregion
}
