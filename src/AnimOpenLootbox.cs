using UnityEngine;

/// <summary>
/// The loot box's animator: states Idle, Move, Opened, ShowCard, CardShowed, HideCard, Hide. The
/// clips' events arrive here and go on to the loot box screen.
/// </summary>
public class AnimOpenLootbox : MonoBehaviour
{
    public Animator animator;

    /// <summary>
    /// The box stands open: from the end of its move until it starts to hide.
    /// </summary>
    public bool IsOpened
    {
        get
        {
            return IsState("Opened") || IsState("ShowCard") || IsState("CardShowed") || IsState("HideCard");
        }
    }

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private bool IsState(string state)
    {
        return animator.GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    #region State
    public bool IsLootboxIdle()
    {
        return IsState("Idle");
    }

    public bool IsLootboxMoving()
    {
        return IsState("Move");
    }

    public bool IsLootboxShowingCard()
    {
        return IsState("ShowCard");
    }

    public bool IsLootboxHideCard()
    {
        return IsState("HideCard");
    }

    public bool IsLootboxHided()
    {
        return IsState("Hide");
    }
    #endregion

    #region Triggers
    public void AnimationMoveLootbox()
    {
        animator.SetTrigger("Move");
    }

    public void AnimationShowCard()
    {
        animator.SetTrigger("ShowCard");
    }

    public void AnimationHideCardDNA()
    {
        animator.SetTrigger("HideCardDNA");
    }

    public void AnimationHideCardLVLPoints()
    {
        animator.SetTrigger("HideCardLVLPoints");
    }

    public void AnimationHideCardSkinElement()
    {
        animator.SetTrigger("HideCardSkinElement");
    }

    public void AniamtionHideCardWeapon()
    {
        animator.SetTrigger("HideCardWeapon");
    }

    public void AnimationHideLootbox()
    {
        animator.SetTrigger("Hide");
    }
    #endregion

    #region Clip events
    public void OnLootboxStopMoving()
    {
        MI_Menu.Link.OpenLootbox.OnLootboxStopMoving();
    }

    /// <summary>
    /// The card is in view: its prize is credited (once: GivePrize marks it taken with -1).
    /// </summary>
    public void OnPrizeCardShowed()
    {
        if (LootboxManager.Link.GetActualPrizeValue() != -1)
        {
            MI_Menu.Link.player.LootboxData.GivePrize(LootboxManager.Link.GetActualPrizeType(), LootboxManager.Link.GetActualPrizeValue());
        }
        MI_Menu.Link.OpenLootbox.OnPrizeCardShowed();
    }

    public void OnPrizeCardHided()
    {
        MI_Menu.Link.OpenLootbox.OnPrizeCardHided();
    }

    public void OnLootboxtStartIdleAnimation()
    {
        MI_Menu.Link.OpenLootbox.OnLootboxtStartIdleAnimation();
    }

    public void OnStartMainIdleAnimation()
    {
        MI_Menu.Link.OpenLootbox.OnStartMainIdleAnimation();
    }
    #endregion
}
