using UnityEngine;

/// <summary>
/// The daily chest's animator: states Idle, Open, Opened. The card-shown event goes on to the
/// chest screen, which credits the prize.
/// </summary>
public class AnimOpenChest : MonoBehaviour
{
    private Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void AnimationMoveChest()
    {
        _animator.SetTrigger("Move");
    }

    public void AnimationResetToDefault()
    {
        _animator.SetTrigger("Reset");
    }

    public void OnPrizeCardShowed()
    {
        MI_Menu.Link.OpenChest.OnPrizeCardShowed();
    }
}
