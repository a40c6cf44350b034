using UnityEngine;

/// <summary>
/// Drives a monster's animator: walking, hits and attacks. The animator's states and triggers
/// are named after what they show ("Idle", "isMoved", "RandomHit", and each weapon type's name).
/// </summary>
public class MonsterAnimationController : IAnimationController
{
    private Animator _animator;

    private bool _isMoved;

    public MonsterAnimationController(Animator animator)
    {
        _animator = animator;
    }

    /// <summary>
    /// Speed scales the whole animator playback rate, as for the prey.
    /// </summary>
    public void Move(float speed, bool status)
    {
        _animator.speed = speed;
        _animator.SetBool("isMoved", status);
        if (_isMoved && !status)
        {
            _animator.Play("Idle");
        }
        _isMoved = status;
    }

    public void ResetAnimation()
    {
        _animator.speed = 1f;
        _animator.SetBool("isMoved", false);
        _animator.Play("Idle");
        _isMoved = false;
    }

    public void RandomHit()
    {
        _animator.SetTrigger("RandomHit");
    }

    public void Shooting(Weapons.WeaponsManager.eType type)
    {
        _animator.SetTrigger(type.ToString());
    }
}
