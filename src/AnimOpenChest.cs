using UnityEngine;

/// <summary>
/// The daily chest's animator: states Idle, Open, Opened. The card-shown event goes on to the
/// chest screen, which credits the prize.
/// </summary>
public class AnimOpenChest : MonoBehaviour
{
    public Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void AnimationMoveChest()
    {
        animator.SetTrigger("Move");
    }

    public void AnimationResetToDefault()
    {
        animator.SetTrigger("Reset");
    }

    public void OnPrizeCardShowed()
    {
        MI_Menu.Link.OpenChest.OnPrizeCardShowed();
    }
}
