using UnityEngine;

/// <summary>
/// Drives a monster's animator: walking, hits and attacks. The animator's states and triggers
/// are named after what they show ("Idle", "isMoved", "RandomHit", and each weapon type's name).
/// </summary>
public class MonsterAnimationController : IAnimationController
{
    public Animator Animator;

    private bool _isMoved;

    public MonsterAnimationController(Animator animator)
    {
        Animator = animator;
    }

    /// <summary>
    /// Speed scales the whole animator playback rate, as for the prey.
    /// </summary>
    public void Move(float speed, bool status)
    {
        Animator.speed = speed;
        Animator.SetBool("isMoved", status);
        if (_isMoved && !status)
        {
            Animator.Play("Idle");
        }
        _isMoved = status;
    }

    public void ResetAnimation()
    {
        Animator.speed = 1f;
        Animator.SetBool("isMoved", false);
        Animator.Play("Idle");
        _isMoved = false;
    }

    public void RandomHit()
    {
        Animator.SetTrigger("RandomHit");
    }

    public void Shooting(Weapons.WeaponsManager.eType type)
    {
        Animator.SetTrigger(type.ToString());
    }
}
