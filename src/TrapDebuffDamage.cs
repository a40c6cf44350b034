/*
 * Cursed zone that marks each monster standing in its trigger with a TakeDamage buff, hurts it
 * once per period, and on a separate timer asks FoodManager to spawn cemetery food. Trigger enter
 * and exit keep MonstersInZone in step with the buff. Update damages only listed monsters whose
 * buff is still active and drops the rest. Damage percent and food period come from RemoteSettings
 * at Start and on each settings update. Eaten food is removed from FoodInZone through the global
 * OnMonsterEatFood delegate.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapDebuffDamage : WorldObjectSpawner, ITrap
{
    CapsuleCollider _Collider;
    [System.NonSerialized]
    internal Vector3 ColliderRadius;
    Transform _transform;
    float _DamageTimer; 

    /// <summary>
    /// Fraction of MaxHealth dealt per tick on top of a flat 3; replaced by the remote value when
    /// that key exists.
    /// </summary>
    float _DamageAmount = 0.02f;//2%HP
    float _DamageTimePeriod = 1f;//1sec

    float _RespawnFoodTimer;
    float _RespawnFoodTimePeriod = 60;

    List<Monster> MonstersInZone = new List<Monster>();
    internal List<Food> FoodInZone = new List<Food>();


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
        
        FillIgnoreHitsTag();
    }

    private void OnDestroy()
    {
        // Removing with a new delegate instance works because delegates for the same method and
        // target compare equal.
        RemoteSettings.Updated -= new RemoteSettings.UpdatedEventHandler(LoadRemoteSettings);
    }

    void LoadRemoteSettings()
    {
        // Each key falls back to the current value, so a missing key keeps the default or the last
        // loaded value.
        _DamageAmount = RemoteSettings.GetFloat("DeBuff_TakedDamagePercent", _DamageAmount);
        _RespawnFoodTimePeriod = RemoteSettings.GetFloat("DeBuff_CemeteryPeriodSpawnFood", _RespawnFoodTimePeriod);
    }

    // Update is called once per frame
    void Update () {


        if(_DamageTimer >= _DamageTimePeriod)
        {
            // Walks backwards so removing an entry does not shift the entries still to visit.
            for (int i = MonstersInZone.Count - 1; i >= 0; i--)
            {
                Monster m = MonstersInZone[i];
                if (!m.Buffs.IsBuffActive(Buffs.BuffsType.TakeDamage))
                {
                    MonstersInZone.Remove(m);
                    continue;
                }
               
                // Example: MaxHealth 200 with 0.02 gives 3 + 4 = 7 damage per tick.
                m.TakeDamage(3f + m.MaxHealth * _DamageAmount, null, new TextDamageReason("You died from a curse", "Cemetery"));
            }
            // Resetting to 0 rather than subtracting the period drops any overshoot, so ticks land
            // slightly more than a period apart.
            _DamageTimer = 0;
        }
        
        if(_RespawnFoodTimer >= _RespawnFoodTimePeriod)
        {
            FoodManager.Link.SpawnCemeteryFood(this);
            _RespawnFoodTimer = 0;
        }

        _DamageTimer += Time.deltaTime;
        _RespawnFoodTimer += Time.deltaTime;

    }

    public void Spawn()
    {
        _transform.gameObject.SetActive(true);
        SpawnObject(gameObject, ColliderRadius, 10f, 15);

        // Food is placed right away, so the zone is stocked before the first food period ends.
        FoodManager.Link.SpawnCemeteryFood(this);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            Monster monster = other.GetComponent<Monster>();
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

            // The buff is reactivated on every entry, even for a monster already listed; the long
            // duration keeps it on until OnTriggerExit deactivates it.
            monster.Buffs.ActivateBuff(Buffs.BuffsType.TakeDamage, 99999f);
        }        
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            Monster monster = other.GetComponent<Monster>();

            MonstersInZone.Remove(monster);
            monster.Buffs.DeActivateBuff(Buffs.BuffsType.TakeDamage);
        }
    }

    /// <summary>
    /// The delegate fires for food eaten anywhere; only matching entries of this zone are removed.
    /// </summary>
    void OnMonsterEatFood(Food food)
    {
        for (int i = 0; i < FoodInZone.Count; i++)
        {
            if(FoodInZone[i] == food)
            {
                FoodInZone.Remove(food);
            }
        }
    }

    private void OnEnable()
    {
        DelegatesManager.OnMonsterEatFood += OnMonsterEatFood;
    }

    private void OnDisable()
    {
        DelegatesManager.OnMonsterEatFood -= OnMonsterEatFood;
    }

    /// <summary>
    /// Called once from Start; adds Food to the inherited IgnoreHitObjectsTags list.
    /// </summary>
    private void FillIgnoreHitsTag()
    {
        IgnoreHitObjectsTags.Add("Food");
    }
}
