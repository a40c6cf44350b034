/*
 * Slowing zone: a Player or Enemy monster entering the trigger gets the Deceleration buff and a
 * rotating status-bar icon, and leaving removes both. Spawn activates the object and places it
 * through the inherited SpawnObject.
 */
using UnityEngine;

public class TrapDeceleration : WorldObjectSpawner, ITrap
{
    public Sprite DecelerationIcon;
    private CapsuleCollider _Collider;
    private Vector3 _ColliderRadius;
    Transform _transform;

    // Use this for initialization
    void Start () {
        // Without a capsule collider Start stops early, leaving _ColliderRadius and _transform
        // unset.
        _Collider = GetComponent<CapsuleCollider>();
        if (_Collider == null)
        {
            Debug.LogError("Capsule collider not found!");
            return;
        }
        _ColliderRadius = GetObjectRadius(gameObject);
        _transform = transform;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
		{
            Monster monster = other.GetComponent<Monster>();
            if (monster == null)
            {
                return;
            }
            
            monster.StatusBar.ShowIcon(DecelerationIcon);
            monster.StatusBar.RotateIcon(PivotType.Left, 60, -1 ,-1 ,0.5f);

            // The long duration keeps the buff on until OnTriggerExit deactivates it.
            monster.Buffs.ActivateBuff(Buffs.BuffsType.Deceleration, 99999f);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            Monster monster = other.GetComponent<Monster>();
           
            if (monster == null)
            {
                return;
            }
            monster.Buffs.DeActivateBuff(Buffs.BuffsType.Deceleration);
            // Hides the icon shown on entry and stops the rotation started there.
            monster.StatusBar.HideIcon();
            monster.StatusBar.StopRotateIcon();
        }
    }

    public void Spawn()
    {
        _transform.gameObject.SetActive(true);
        SpawnObject(gameObject, _ColliderRadius, 10, 10);
    }
}
