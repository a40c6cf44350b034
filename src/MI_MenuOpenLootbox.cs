/*
 * Runs the lootbox-opening screen as a small state machine. It steps the player through lootboxes
 * one card at a time, or through all of them automatically, driven by button clicks and by the
 * AnimOpenLootbox component. Four flags (isLootBoxEmpty, isLootBoxHadCards, isLootboxShowedCard,
 * isAutoOpen) record where the sequence stands, and Show resets them. Lootbox counts and contents
 * come from the player's LootboxData, while prize details come from LootboxManager. The On...
 * callbacks feed back into OpenLootbox or ShowCard, so clicks and callbacks together drive the
 * cycle of move, show card, hide card and next lootbox.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MI_MenuOpenLootbox : MonoBehaviour, IMenu
{
    // Конфигурация
    public Camera LootboxCamera;
    /// <summary>
    /// The card that shows the current prize. UpdateCardInfo fills its sprites and text.
    /// </summary>
    [System.Serializable]
    public class PrizeCard
    {
        public SpriteRenderer Background;
        public SpriteRenderer Icon;
        public TextMeshPro Text;
    }
    public PrizeCard _PrizeCard;
    public MI_LooboxInfoDialog InfoDialog;
    // LootboxGO
    public SkinnedMeshRenderer meshActionObject;
    public GameObject objActionObject;
    /// <summary>
    /// Fetched in Awake from objActionObject. Every state query (IsLootboxIdle, IsOpened, ...) and
    /// every animation trigger goes through it, so objActionObject must carry an AnimOpenLootbox.
    /// </summary>
    AnimOpenLootbox AnimatorActionObject;
    // Текст информации
    public Text txtInformationText;
    // Кол-во DNA и LVLPoints
    public Text txtDNAcount;
    public Text txtLVLPointscount;
    //Данные лутбоксов
    internal LootboxData data;
    public Image imgButtonOpenLBOrNextCard;
    public Sprite sprButtonOpenLootbox;
    public Sprite sprButtonNextCardInLootbox;
    /// <summary>
    /// -1 means no navigation is pending. ClickOnCloseMenu sets it and OnStartMainIdleAnimation
    /// acts on it.
    /// </summary>
    private int nextMenuId = -1;
    /// <summary>
    /// Passed to every GetNextLootbox call to choose which lootbox comes next.
    /// </summary>
    public int OpenLootboxType;
    /// <summary>
    /// Starts true so that the first click opens a new lootbox instead of drawing a card.
    /// </summary>
    private bool isLootBoxEmpty = true;
    /// <summary>
    /// Set once a card has been drawn from the current lootbox. When that lootbox is empty,
    /// OpenLootbox then hides it instead of opening the next one.
    /// </summary>
    private bool isLootBoxHadCards;
    /// <summary>
    /// True while a card is on screen, so the next click hides it instead of drawing another.
    /// </summary>
    private bool isLootboxShowedCard;
    /// <summary>
    /// While true, manual clicks are ignored and the card callbacks chain lootboxes without input.
    /// </summary>
    private bool isAutoOpen;

    /// <summary>
    /// Lazy setup, called every frame from Update and from OnEnable. It returns until the menu and
    /// player exist, and it runs its body only while data is still null, so it normally runs once.
    /// </summary>
    private void FirstOpen()
    {
        if ((MI_Menu.Link == null || MI_Menu.Link.player == null))
        {
            return;
        }
        if (data == null)
        {
            data = MI_Menu.Link.player.LootboxData;
            UpdateLootboxMesh();
            OnLVLUpdated();
            OnDNAUpdated();
        }
    }

    private void Awake()
    {
        // Инициализация 
        AnimatorActionObject = objActionObject.GetComponent<AnimOpenLootbox>();
    }
    void Start()
    {
        UpdateLootboxMesh();
        txtInformationText.gameObject.SetActive(false);
    }

    private void Update()
    {
        FirstOpen();
    }
    /// <summary>
    /// Resets the flags so that each visit starts a fresh sequence and drops any pending
    /// navigation.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
        ChangeVisualLootboxStatus(true);
        LootboxCamera.gameObject.SetActive(true);
        OnLVLUpdated();
        OnDNAUpdated();
        nextMenuId = -1;
        isLootBoxEmpty = true;
        isLootBoxHadCards = false;
        isLootboxShowedCard = false;
        isAutoOpen = false;
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
        ChangeVisualLootboxStatus(false);
        // Runs on every hide once data exists, including when the sequence was left mid-way.
        if (data != null)
            data.GivePrizeAheadOfTime();
        LootboxCamera.gameObject.SetActive(false);
    }
    /// <summary>
    /// Ignores clicks while a card is hiding or the lootbox is hidden. Otherwise OpenLootbox
    /// applies its own guards.
    /// </summary>
    public void ClickOnOpenLootbox()
    {
        if (AnimatorActionObject.IsLootboxHideCard())
        {
            return;
        }
        if (AnimatorActionObject.IsLootboxHided())
        {
            return;
        }
        OpenLootbox();
    }

    /// <summary>
    /// Stores the target menu. If the animation is not idle, both animator layers (0 and 1) are
    /// forced to "Idle" and navigation waits for OnStartMainIdleAnimation. If it is already idle,
    /// navigation happens at once.
    /// </summary>
    public void ClickOnCloseMenu(int nextMenu)
    {
        nextMenuId = nextMenu;
        if (!AnimatorActionObject.IsLootboxIdle())
        {
            AnimatorActionObject.animator.Play("Idle");
            AnimatorActionObject.animator.Play("Idle", 1);
        }
        else
        {
            OnStartMainIdleAnimation();
        }
    }
    // Действия в LootBoxController
    public void OpenLootbox()
    {
        // Защита от нажатия во время исполнения каких либо действий анимацией LootBox
        if (AnimatorActionObject.IsLootboxMoving())
        {
            return;
        }
        if (AnimatorActionObject.IsLootboxShowingCard())
        {
            return;
        }
        if (isAutoOpen)
            return;

        // Undoes the 3.5x speed set by AutoOpenAllLootboxes.
        AnimatorActionObject.animator.speed = 1f;

        // Нажатие на кнопку следующей карточке
        if (isLootboxShowedCard)
        {
            // Starts the hide animation for the shown card. OnPrizeCardHided later calls
            // OpenLootbox again, and with this flag cleared it reaches the branches below.
            OnPrizeCardStartHide();
            isLootboxShowedCard = false;
            return;
        }
        if (isLootBoxEmpty)
        {
            // Reached from OnPrizeCardHided after the last card. ShowCard has set both
            // isLootBoxEmpty and isLootBoxHadCards, so the lootbox is hidden, and the next click,
            // with isLootBoxHadCards cleared, opens another lootbox.
            if (isLootBoxHadCards)
            {
                isLootBoxHadCards = false;
                HideLootbox();
            }
            else
            {
                // -1 means no lootbox of this kind is left, and then the click does nothing.
                int lootboxType = data.GetNextLootbox(OpenLootboxType);
                if (lootboxType != -1)
                {
                    data.Open((LootboxManager.eType)lootboxType);
                    SetLootboxMesh(lootboxType);
                    isLootBoxEmpty = false;
                    // Turning the object off and on restarts its Animator from its default state
                    // before the move animation starts.
                    AnimatorActionObject.gameObject.SetActive(false);
                    AnimatorActionObject.gameObject.SetActive(true);
                    AnimatorActionObject.AnimationMoveLootbox();
                    // The button now reads as "next card" until OnLootboxtStartIdleAnimation
                    // restores it.
                    imgButtonOpenLBOrNextCard.sprite = sprButtonNextCardInLootbox;
                }
            }
        }
        // Лутбокс открылся, имеет карточки
        else if (!isLootBoxEmpty && AnimatorActionObject.IsOpened)
        {
            // Requires IsOpened so that a click during the opening animation does not draw a card
            // early.
            ShowCard();
        }
    }

    /// <summary>
    /// Works only from idle. It plays animations at 3.5x speed and sets isAutoOpen, after which
    /// OnLootboxStopMoving, OnPrizeCardShowed and OnPrizeCardHided chain every card and lootbox
    /// until GetNextLootbox returns -1.
    /// </summary>
    public void AutoOpenAllLootboxes()
    {
        if (!AnimatorActionObject.IsLootboxIdle())
            return;

        if (isAutoOpen)
            return;

        int lootboxType = data.GetNextLootbox(OpenLootboxType);
        if (lootboxType != -1)
        {
            AnimatorActionObject.animator.speed = 3.5f;
            isAutoOpen = true;
            data.Open((LootboxManager.eType)lootboxType);
            SetLootboxMesh(lootboxType);
            AnimatorActionObject.gameObject.SetActive(false);
            AnimatorActionObject.gameObject.SetActive(true);
            AnimatorActionObject.AnimationMoveLootbox();
        }
    }

    public void HideLootbox()
    {
        AnimatorActionObject.AnimationHideLootbox();
    }
    public void ShowCard()
    {
        // The prize is generated for the type stored under this PlayerPrefs key, not for
        // OpenLootboxType. GetInt returns 0 if the key was never written.
        int openLootboxType = PlayerPrefs.GetInt("OpenLootbox_LootboxType");
        LootboxManager.Link.GeneratePrize((LootboxManager.eType)openLootboxType);
        isLootboxShowedCard = true;
        isLootBoxHadCards = true;
        // Забрать с открытого лутбокса карточки
        data.TakeCardInOppenedLootbox();
        AnimatorActionObject.AnimationShowCard();
        // Reads the prize made by GeneratePrize above, so it has to come after that call.
        UpdateCardInfo();

        // Если карточек больше нет в лутбоксе
        if (data.GetCountCardInOppenedLootbox() < 1)
            isLootBoxEmpty = true;
        else
            isLootBoxEmpty = false;
    }

    /// <summary>
    /// Chooses sprites by prize type, indexing sprPrizeIcon and sprPrizeBackground with the enum
    /// value. A DNA or LVLPoints value of 1 or less shows blank text. Skin and weapon prizes show a
    /// count capped at MaxDiscountCard: if that were 10, a value of 12 would show "10/10".
    /// </summary>
    public void UpdateCardInfo()
    {
        LootboxManager.ePrizeType pType = LootboxManager.Link.GetActualPrizeType();
        if (pType == LootboxManager.ePrizeType.DNA || pType == LootboxManager.ePrizeType.LVLPoints)
        {
            _PrizeCard.Icon.sprite = LootboxManager.Link.sprPrizeIcon[(int)pType];
            _PrizeCard.Background.sprite = LootboxManager.Link.sprPrizeBackground[(int)pType];

            if (LootboxManager.Link.GetActualPrizeValue() > 1)
            {
                _PrizeCard.Text.text = LootboxManager.Link.GetActualPrizeValue().ToString();
            }
            else
            {
                _PrizeCard.Text.text = string.Empty;
            }
            _PrizeCard.Text.fontSize = 100;
            _PrizeCard.Text.alignment = TextAlignmentOptions.Midline;
        }
        else if (pType == LootboxManager.ePrizeType.SkinElement)
        {
            // Выбираем нужная часть скина
            ActiveMonsterSkinElement element = LootboxManager.Link.GetActualPrizeSkinElement();
            MonsterSkin.eSkinElement sElement = LootboxManager.Link.GetActualSkinPart();
            Sprite icon;
            // Body, ForeLimbs and HindLimbs have their own lists. Every other part takes its icon
            // from Misc.
            switch (sElement)
            {
                case MonsterSkin.eSkinElement.Body:
                    icon = PrefabsMonsterSkin.Link.Skin[(int)element.SkinCategory].TypeElement[(int)element.SkinType].Body[element.SkinIndex].Icon;
                    break;
                case MonsterSkin.eSkinElement.ForeLimbs:
                    icon = PrefabsMonsterSkin.Link.Skin[(int)element.SkinCategory].TypeElement[(int)element.SkinType].ForeLimbs[element.SkinIndex].Icon;
                    break;
                case MonsterSkin.eSkinElement.HindLimbs:
                    icon = PrefabsMonsterSkin.Link.Skin[(int)element.SkinCategory].TypeElement[(int)element.SkinType].HindLimbs[element.SkinIndex].Icon;
                    break;
                default:
                    icon = PrefabsMonsterSkin.Link.Skin[(int)element.SkinCategory].TypeElement[(int)element.SkinType].Misc[element.SkinIndex].Icon;
                    break;
            }
            // Устанавливаем иконку и значение карточки
            int cardCount = LootboxManager.Link.GetActualPrizeValue();
            if (cardCount > LootboxData.MaxDiscountCard)
            {
                cardCount = LootboxData.MaxDiscountCard;
            }
            _PrizeCard.Icon.sprite = icon;
            _PrizeCard.Text.text = cardCount + "/" + LootboxData.MaxDiscountCard;
            // Оживаем карточку как карточку скинов
            _PrizeCard.Background.sprite = LootboxManager.Link.sprPrizeBackground[(int)pType];
            _PrizeCard.Text.fontSize = 60;
            _PrizeCard.Text.alignment = TextAlignmentOptions.Bottom;
        }
        else if (pType == LootboxManager.ePrizeType.Weapon)
        {
            Weapons.WeaponType type = LootboxManager.Link.GetActualPrizeWeapon();
            // The gun is picked by weapon type and its sprite by ViewID.
            Sprite icon = Weapons.WeaponsManager.Link.Guns[(int)type.Type].Sprite[type.ViewID];

            // Устанавливаем иконку и значение карточки
            int cardCount = LootboxManager.Link.GetActualPrizeValue();
            if (cardCount > LootboxData.MaxDiscountCard)
            {
                cardCount = LootboxData.MaxDiscountCard;
            }
            _PrizeCard.Icon.sprite = icon;
            _PrizeCard.Text.text = cardCount + "/" + LootboxData.MaxDiscountCard;
            // Оживаем карточку как карточку скинов
            _PrizeCard.Background.sprite = LootboxManager.Link.sprPrizeBackground[(int)pType];
            _PrizeCard.Text.fontSize = 60;
            _PrizeCard.Text.alignment = TextAlignmentOptions.Bottom;
        }
    }

    /// <summary>
    /// Does nothing in the MI_MenuOpenChest subclass. A type of -1 clears the mesh so that no
    /// lootbox shows; any other type indexes meshLootbox.
    /// </summary>
    public void SetLootboxMesh(int type)
    {
        if (this is MI_MenuOpenChest)
        {
            return;
        }
        if (type == -1)
        {
            meshActionObject.sharedMesh = null;
        }
        else
        {
            meshActionObject.sharedMesh = LootboxManager.Link.meshLootbox[type];
        }
    }
    /// <summary>
    /// Shows the mesh of the next lootbox. When none is left, the -1 from GetNextLootbox clears it.
    /// </summary>
    public void UpdateLootboxMesh()
    {
        if (this is MI_MenuOpenChest)
        {
            return;
        }
        if (data != null)
        {
            int type = data.GetNextLootbox(OpenLootboxType);
            SetLootboxMesh(type);
        }
    }

    /// <summary>
    /// Once the lootbox finishes moving, the first card appears without another click.
    /// </summary>
    public void OnLootboxStopMoving()
    {
        ShowCard();
    }

    /// <summary>
    /// Each prize type has its own hide animation. A type not listed here starts none, and then
    /// OnPrizeCardHided would not follow.
    /// </summary>
    private void OnPrizeCardStartHide()
    {
        switch (LootboxManager.Link.GetActualPrizeType())
        {
            case LootboxManager.ePrizeType.DNA:
                AnimatorActionObject.AnimationHideCardDNA();
                break;
            case LootboxManager.ePrizeType.LVLPoints:
                AnimatorActionObject.AnimationHideCardLVLPoints();
                break;
            case LootboxManager.ePrizeType.SkinElement:
                AnimatorActionObject.AnimationHideCardSkinElement();
                break;
            case LootboxManager.ePrizeType.Weapon:
                AnimatorActionObject.AniamtionHideCardWeapon();
                break;
        }
    }

    /// <summary>
    /// In auto mode, an empty lootbox either ends the run with HideLootbox or opens the next
    /// lootbox before the next card is shown. In manual mode, control returns to OpenLootbox, which
    /// shows the next card or hides an emptied lootbox.
    /// </summary>
    public void OnPrizeCardHided()
    {
        if (isAutoOpen)
        {
            if (isLootBoxEmpty)
            {
                int lootboxType = data.GetNextLootbox(OpenLootboxType);
                if (lootboxType == -1)
                {
                    HideLootbox();
                    isAutoOpen = false;
                    return;
                }
                else
                {
                    // Called before Open, so the mesh matches the lootbox type that GetNextLootbox
                    // just returned.
                    UpdateLootboxMesh();
                    data.Open((LootboxManager.eType)lootboxType);
                    isLootBoxEmpty = false;
                }
            }
            ShowCard();
        }
        else
        {
            OpenLootbox();
        }
    }

    /// <summary>
    /// On returning to idle, this refreshes the mesh, restores the "open" button sprite and shows a
    /// message when no lootbox is left.
    /// </summary>
    public void OnLootboxtStartIdleAnimation()
    {
        UpdateLootboxMesh();
        imgButtonOpenLBOrNextCard.sprite = sprButtonOpenLootbox;
        if (!data.IsPlayerHaveAnyLootbox())
        {
            txtInformationText.text = "All your loot boxes are empty";
            txtInformationText.gameObject.SetActive(true);
        }
        else
        {
            txtInformationText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// In auto mode a shown card is hidden at once. In manual mode it waits for a click.
    /// </summary>
    public virtual void OnPrizeCardShowed()
    {
        if (isAutoOpen)
        {
            OnPrizeCardStartHide();
        }
    }

    void OnDNAUpdated()
    {
        txtDNAcount.text = MI_Menu.Link.player.PlayerData.GetPlayerDNA().ToString();
    }
    
    void OnLVLUpdated()
    {
        txtLVLPointscount.text = MI_Menu.Link.player.PlayerData.GetPlayerLVLPoints().ToString();
    }

    /// <summary>
    /// Paired with OnDisable, so the currency handlers are attached only while the object is
    /// active.
    /// </summary>
    void OnEnable()
    {
        FirstOpen();
        UpdateLootboxMesh();
        GameInterfaceDelegates.OnDNAUpdated += OnDNAUpdated;
        GameInterfaceDelegates.OnLVLUpdated += OnLVLUpdated;
    }

    void OnDisable()
    {
        GameInterfaceDelegates.OnDNAUpdated -= OnDNAUpdated;
        GameInterfaceDelegates.OnLVLUpdated -= OnLVLUpdated;
    }

    public void ChangeVisualLootboxStatus(bool status)
    {
        AnimatorActionObject.gameObject.SetActive(status);
    }

    /// <summary>
    /// Works only from idle and not during an auto run. It clears the mesh and opens InfoDialog,
    /// and the auto run itself begins in AutoOpenAllLootboxes.
    /// </summary>
    public void ClickOnOpenAllLootboxes()
    {
        if (!AnimatorActionObject.IsLootboxIdle())
            return;

        if (isAutoOpen)
            return;

        SetLootboxMesh(-1);
        InfoDialog.ShowDialog();
    }

    public void OnStartMainIdleAnimation()
    {

        // 0 opens the store on the Hats tab; any other id opens achievements.
        if (nextMenuId != -1)
        {
            if (nextMenuId == 0)
            {
                MI_Menu.Link.Store.Show();
                MI_Menu.Link.Store.ShowSkinPanelTab((int)MI_MenuStore.eDrumTab.Hats);
            }
            else
            {
                MI_Menu.Link.Achievements.Show();
            }
            AudioManager.Link.playButtonClick();
            Hide();
        }
    }

    /// <summary>
    /// Only stores the type. The mesh changes on the next UpdateLootboxMesh call.
    /// </summary>
    public void SetOpenLootboxType(int type)
    {
        OpenLootboxType = type;
    }
}
