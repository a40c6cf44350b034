/*
 * Healing zone that tracks monsters in physical contact with it and restores a share of their max
 * health every half second. Collision enter adds a monster to MonstersInZone and shows its
 * HealEffect child; collision exit removes it and hides the effect. Update also drops monsters
 * that have moved too far away. The heal share comes from RemoteSettings at Start and on updates
 * and is capped at 1. GetPosition exposes the zone's world position as an AI goal.
 */
using System.Collections.Generic;
using UnityEngine;
using SporeAI;

public class TrapMonsterHeal : WorldObjectSpawner, ITrap, IGoalObject
{
    float _HealTimer;
    CapsuleCollider _Collider;
    internal Vector3 ColliderRadius;
    Transform _transform;
	
    /// <summary>
    /// Public list that OnCollisionEnter keeps free of duplicates.
    /// </summary>
    public List<Monster> MonstersInZone = new List<Monster>();
	
    float _HealPercentAmount = 0.05f;//5%HP
    float _HealTimePeriod = 0.5f;//0.5sec
    

    // Use this for initialization
    void Start () {
        _Collider = GetComponent<CapsuleCollider>();
        if (_Collider == null)
        {
            Debug.LogError("Capsule collider not found!");
            return;
        }
        ColliderRadius = GetObjectRadius(gameObject);
        _transform = transform;

        LoadRemoteSettings();
        RemoteSettings.Updated += new RemoteSettings.UpdatedEventHandler(LoadRemoteSettings);
    }

    private void OnDestroy()
    {
        RemoteSettings.Updated -= new RemoteSettings.UpdatedEventHandler(LoadRemoteSettings);
    }

    void LoadRemoteSettings()
    {
        // A missing key keeps the current value; values above 1 are clamped so one tick never
        // heals more than full max health.
        _HealPercentAmount = RemoteSettings.GetFloat("Buffheal_PercentAmount", _HealPercentAmount);
        if(_HealPercentAmount > 1f)
        {
            _HealPercentAmount = 1f;
        }
    }

    // Update is called once per frame
    void Update () {


        if(_HealTimer >= _HealTimePeriod)
        {
            // The backwards loop keeps the remaining indices valid when an entry is removed.
            for (int i = MonstersInZone.Count - 1; i >= 0; i--)
            {
                Monster m = MonstersInZone[i];
                // Collisions can end without OnCollisionExit firing, so monsters farther than the
                // radius plus 2 units are dropped instead of healed, and their heal visual is
                // turned off.
                if(Vector3.Distance(m.bodyTransform.position, _transform.position)> ColliderRadius.x+2f)
                {
                    MonstersInZone.Remove(m);
                    GameObject healEffect = Helper.GetChildObjectWithTag(m.bodyTransform, "HealEffect");
                    if (healEffect != null)
                    {
                        healEffect.SetActive(false);
                    }
                    continue;
                }

                // Example: MaxHealth 200 at 0.05 heals 10 per tick, so 20 per second.
                float heal = m.MaxHealth * _HealPercentAmount;
                m.AddHealth(heal);
            }
            // Resetting to 0 drops any overshoot past the period.
            _HealTimer = 0;   
        }


        _HealTimer += Time.deltaTime;

    }

    public void Spawn()
    {
        _transform.gameObject.SetActive(true);
        SpawnObject(gameObject, ColliderRadius, 10f, 15);
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.collider.tag == "Player" || other.collider.tag == "Enemy")
        {
            Monster monster = other.collider.GetComponent<Monster>();
          
            if(monster == null)
            {
                return;
            }

            bool Exists = false;
            for (int i = 0; i < MonstersInZone.Count; i++)
            {
                if (MonstersInZone[i] == monster)
                {
                    Exists = true;
                }
            }
            if (!Exists)
            {
                MonstersInZone.Add(monster);
            }

            // The effect is switched on at every contact, even for a monster already listed.
            GameObject healEffect = Helper.GetChildObjectWithTag(monster.bodyTransform, "HealEffect");
            if (healEffect != null)
            {
                healEffect.SetActive(true);
            }
        }    
    }

    private void OnCollisionExit(Collision other)
    {
        if (other.collider.tag == "Player" || other.collider.tag == "Enemy")
        {
            // A monster without a Monster component is ignored, so the list and effect stay
            // untouched.
            Monster monster = other.collider.GetComponent<Monster>();

            if (monster == null)
            {
                return;
            }

            MonstersInZone.Remove(monster);
            GameObject healEffect = Helper.GetChildObjectWithTag(monster.bodyTransform, "HealEffect");
            if (healEffect != null)
            {
                healEffect.SetActive(false);
            }
        }
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }
}
