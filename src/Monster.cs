/*
 * Base monster component: it holds health, freeze state, buffs, abilities and skin, and derives
 * speed, damage and max health from remote basic values plus improve parameters. BaseAwake must
 * run before Move, freeze or damage calls, because it caches the rigidbody, collider and animator
 * and builds the animation controller and motion system on them. Each frame, BaseUpdate counts
 * down the freeze timer, updates abilities and plays random hit animations for non-player
 * monsters. Damage enters through TakeDamage, which filters out immune or dead parties, changes
 * health through SetHealth and announces damage and deaths through DelegatesManager. Collision
 * contact in OnCollStay hands fights to MonstersFighting on a cooldown.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using Satellites;

#pragma warning disable 0649

/// <summary>
/// Also acts as its own damage reason, through the fixed texts further down, and exposes its
/// transform, rigidbody and motion system to movement code.
/// </summary>
public class Monster : WorldObjectSpawner, IDamageReason, IBehaviourObject, IStandartPhysics
{
    public const int MAX_MONSTER_SKIN_ELEMENT = 9;

	//used in this.TakeDamage() func
    public float Health = 100; // player's health value

	/// <summary>
	/// Defaults to 100 and is replaced through SetMaxHealth, for example by MonsterSkin.UpdateSkin
	/// with GetMaxHealthFromImprove; SetHealth caps Health at this value.
	/// </summary>
	internal float MaxHealth = 100; // maximum of health
	internal int Level; // level of this object

	internal MonsterSkin Skin;

    internal ImproveParams ImproveParam;

    internal Abilities Abilities;

    internal Weapons.Weapon Weapon;

    internal Buffs Buffs;

    //monster status
    internal eMonsterStatus MonsterStatus = eMonsterStatus.Alive;

    /// <summary>
    /// Current freeze status (Freezed/Unfreezed)
    /// </summary>
    internal FreezeStatus.StatusType MonsterFreeze;

    /// <summary>
    /// Monster's status bar
    /// </summary>
    internal IStatusBar3D StatusBar;
	
    // freeze time
    internal float FreezeTime = 0;

    // animator
    internal Animator animator;

	internal MonsterAnimationController animationController;

	// transform body in the hierarchy
    internal Transform bodyTransform;
	
	//Rigidbody of this monster
    internal Rigidbody rigidBody;

	//Collider of this monster
	internal Collider Collider;

    /// <summary>
    /// Simple movement controller
    /// </summary>
    internal StandartPhysics.Motion MotionSystem;

    /// <summary>
    /// Seconds left before the damage sound cooldown expires; OnCollStay counts it down and resets
    /// it to the clip length of AudioManager's source.
    /// </summary>
    private float _delaySoundDamage = 0;
    /// <summary>
    /// Cooldown between fight resolutions in OnCollStay; while it is above zero, contact only
    /// counts it down, and each fight resets it to BitesManager.delayDamageTimer.
    /// </summary>
    private float DamageTimerDelay = 0;

    /// <summary>
    /// Move ignores every call until this is true.
    /// </summary>
    public bool isLoaded;

    /// <summary>
    /// Seconds until the next random hit animation; it starts at 5 and BaseUpdate redraws it
    /// between 4.5 and 5.5.
    /// </summary>
    private float timerRandomHit = 5; //Таймер рандомных ударов BotАнимации

	/// <summary>
	/// Without a PrefabsManager instance, no bar is created and StatusBar keeps its previous value.
	/// </summary>
	internal void CreateStatusBarUnderMonster()
    {
        if (PrefabsManager.Link == null)
        {
            return;
        }
        
		//create canvas from prefab
		GameObject nextStatusBar = Instantiate(PrefabsManager.Link.StatusBar,PrefabsManager.Link.StatusBar.transform.localPosition
            ,PrefabsManager.Link.StatusBar.transform.localRotation,this.gameObject.transform);

		// Instantiate with a parent treats the given position as world space, so the prefab's
		// local offset is applied again here, relative to the monster.
		nextStatusBar.transform.localPosition = PrefabsManager.Link.StatusBar.transform.localPosition;
        // Makes the bar the monster's first child.
        nextStatusBar.transform.SetAsFirstSibling();

        StatusBar = nextStatusBar.GetComponent<MonsterStatusBar>();
	}

    /// <summary>
    /// Initialize some components
    /// </summary>
    public void BaseAwake()
    {
        // The animator is looked up before the controller is built around it; the weapon may sit
        // on any child.
        MotionSystem = new StandartPhysics.Motion();
        bodyTransform = transform;
        rigidBody = GetComponent<Rigidbody>();
        Collider = GetComponent<Collider>();
        animator = GetComponentInChildren<Animator>();
        animationController = new MonsterAnimationController(animator);
        Weapon = GetComponentInChildren<Weapons.Weapon>();
	}

    /// <summary>
    /// Moves by Direction at delta speed
    /// </summary>
    /// <param name="direction">X Z</param>
    public void Move(Vector3 direction)
    {
        #region Blocked

        // Both guards drop the call silently, so movement input that arrives before loading has no
        // effect.
        if (!isLoaded)
        {
            return;
        }

        if(MotionSystem == null)
        {
            return;
        }

        #endregion

        // The motion system gets both the basic speed and the actual speed, which is the buff
        // scale times the improved speed.
        MotionSystem.Move(new StandartPhysics.MoveParams(this, direction, 
                                            RemoteSettingsMonster.Link.GetBasicSpeed(), 
                                            GetActualSpeed(), 
                                            this.animationController));
    }

    /// <summary>
    /// Gets the actual speed from Speed improve param and Buffs
    /// </summary>
    /// <returns></returns>
    public virtual float GetActualSpeed()
    {
        // For example, basic 5 plus improve 1 gives 6 (with no speed boosts), and a buff factor of
        // 1.5 makes it 9.
        return Buffs.GetSpeedScaleFactor() * GetSpeedFromImprove();
    }

	#region damage

	/// <summary>
	/// Gets the health
	/// </summary>
	/// <returns>The health</returns>
	public float GetHealth()
	{
		return this.Health;
	}

    /// <summary>
    /// Sets the maximum health
    /// </summary>
    /// <param name="maxHealth">Max health</param>
    public void SetMaxHealth(float maxHealth)
    {
        MaxHealth = maxHealth;
    }

    /// <summary>
    /// Gets the maximum health
    /// </summary>
    /// <returns>The maximum health</returns>
    public float GetMaxHealth()
    {
        return MaxHealth;
    }

	/// <summary>
	/// Take the damage specificated by param 'damage'
	/// </summary>
	/// <param name="damage">Damage.</param>
	/// <param name="attacker">Attacker's monster script.</param>
	public void TakeDamage(float damage, Monster attacker = null, IDamageReason damageReason = null)
    {
        // The guards run in order: an Immortal buff, the Invulnerability ability, this monster's
        // own Death status or a dead attacker each discard the hit, including the damage event
        // below. PreDeath monsters still take damage.
        if (this.Buffs != null && this.Buffs.IsBuffActive((int)Buffs.BuffsType.Immortal))
        {
            return;
        }

        if (this.Abilities != null && this.Abilities.IsNowUsedAbility((global::Abilities.eType.Invulnerability)))
        {
            return;
        }

        if (MonsterStatus == eMonsterStatus.Death)
        {
            return;
        }

        if (attacker != null && attacker.MonsterStatus == eMonsterStatus.Death)
        {
            return;
        }

        // SetHealth clamps the value and may ignore the change; see its guards.
        SetHealth(GetHealth() - damage);

		// Deaths are announced only while the game is in Game status; outside it, health can still
		// reach zero without a death event.
		if (GetHealth() <= 0 && GameManager.Link.GetGameStatus() == GameManager.eGameStatus.Game
            && this.MonsterStatus != Monster.eMonsterStatus.Death)
		{
			//if attacker is not null
            if (attacker != null)
            {
                // With an attacker, the death event gets the attacker, and the kill event is
                // raised only if it has subscribers; without one, the damage reason, possibly
                // null, is passed instead.
                DelegatesManager.OnMonsterDeath(this, attacker);

                if (DelegatesManager.OnMonsterKillMonster != null)
                    DelegatesManager.OnMonsterKillMonster(attacker, this);
            }
            //if attacker is null use reason
			else
			{
                DelegatesManager.OnMonsterDeath(this, damageReason);
            }
		}

        // Raised for every hit that passes the guards, lethal or not; the damage is cast to int,
        // so 0.9 is reported as 0.
        DelegatesManager.OnMonsterTakeDamage(this, attacker, (int)damage);
	}

	/// <summary>
	/// Sets the health
	/// </summary>
	/// <param name="newHealth">New health.</param>
	public void SetHealth(float newHealth)
    {
        // Raising health while it is already at or above max is ignored; lowering it is still
        // allowed.
        if (newHealth > GetHealth() && GetHealth() >= GetMaxHealth())
        {
            return;
        }

        // Once health is at or below zero, further non-positive values change nothing and leave
        // the status bar untouched.
        if (GetHealth() <= 0 && newHealth <= 0)
        {
            return;
        }

        // Clamp example: with max 100, a new value of 130 gives 100, while -20 is stored as -20.
        if (newHealth < GetMaxHealth())
        {
            this.Health = newHealth;
        }
        else
        {
            this.Health = GetMaxHealth();
        }

        // StatusBar must exist by now; the bar is hidden at zero or below and shown otherwise.
        this.StatusBar.UpdateHealth(Health, MaxHealth);

        if(this.Health <= 0)
        {
            this.StatusBar.Hide();
        }
        else
        {
            this.StatusBar.Show();
        }
	}

	/// <summary>
	/// Adds the health
	/// </summary>
	/// <param name="addHealth">Add health.</param>
	public void AddHealth(float addHealth)
    {
        // Health is raised first and then passed back through SetHealth, which only clamps. For
        // example, with max 100 and health 90, adding 30 stores 120 and caps it to 100; because
        // the value equals current health, the raise guard does not block it.
        this.Health += addHealth;

        SetHealth(Health);
	}

	#endregion

	#region FreezeCountDown

	/// <summary>
	/// The default of float.MaxValue keeps the monster frozen until UnFreeze is called directly;
	/// rigidbody constraints are not touched here.
	/// </summary>
	public void Freeze(float freezeTime = float.MaxValue)
    {
        animationController.ResetAnimation();
        FreezeTime = freezeTime;
        MonsterFreeze = FreezeStatus.StatusType.Freezed;
    }

    public void UnFreeze()
    {
        animationController.ResetAnimation();
        FreezeTime = 0;
        // Leaves only rotation frozen, clearing any position constraints.
        rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
        MonsterFreeze = FreezeStatus.StatusType.UnFreezed;
        if (DelegatesManager.OnMonsterUnFreezed != null)
            DelegatesManager.OnMonsterUnFreezed(this);
    }
	#endregion

    #region public functions

    /// <summary>
    /// Update base classes.
    /// </summary>
    public void BaseUpdate()
    {
        if(MonsterFreeze == FreezeStatus.StatusType.Freezed)
        {
            // Unfreezes once fewer than 0.2 seconds remain, so Freeze(1) ends after roughly 0.8
            // seconds of frames.
            if(FreezeTime < 0.2f)
            {
                UnFreeze();
            }
            else
            {
                FreezeTime -= Time.deltaTime;
            }
        }

        if (this.Abilities != null)
        {
            Abilities.Update();
        }

        // РАНДОМНЫЕ удары (боты)

        if (this.timerRandomHit <= 0)
        {
            // The timer runs for the player too, but only other monsters play the random hit.
            if (!(this is Player))
            {
                this.animationController.RandomHit();
            }

            this.timerRandomHit = UnityEngine.Random.Range(4.5f, 5.5f);
        }
        else
        {
            this.timerRandomHit -= Time.deltaTime;
        }
        // РАНДОМНЫЕ удары (боты)
    }
    #endregion

    #region Improve
    /// <summary>
    /// Gets the maximum health fron improve.
    /// </summary>
    /// <returns></returns>
    public float GetMaxHealthFromImprove()
    {
        // Rounded to a whole number but returned as float: basic 100 plus improve 12.6 gives 113.
        return Mathf.RoundToInt(RemoteSettingsMonster.Link.GetBasicMaxHealth() + ImproveParam.GetImproveValue(ImproveParams.ImproveParamTypes.MaxHealth));
    }

    /// <summary>
    /// Gets the damage fron improve.
    /// </summary>
    /// <returns></returns>
    public float GetDamageFromImprove()
    {
        float damage = RemoteSettingsMonster.Link.GetBasicDamage() + ImproveParam.GetImproveValue(ImproveParams.ImproveParamTypes.Damage);

        //If buff
        if (this.Buffs != null)
        {
            // The buff and the ability multiply independently, so with both active the coefficient
            // applies twice. With a coefficient of 1.5, a damage of 15 becomes 22.5, or 33.75 with
            // both.
            if (this.Buffs.IsBuffActive((int)Buffs.BuffsType.Stregthening))
            {
                damage *= Abilities.StrengtheningCoef;
            }
        }

        //if abil
        if (Abilities != null && Abilities.IsNowUsedAbility((global::Abilities.eType.Strengthening)))
        {
            damage *= Abilities.StrengtheningCoef;
        }

        return damage;
    }

    /// <summary>
    /// Гетает скорость не от бонусов
    /// </summary>
    /// <returns></returns>
    public float GetSpeedFromImprove()
    {
        float speed = RemoteSettingsMonster.Link.GetBasicSpeed() + ImproveParam.GetImproveValue(ImproveParams.ImproveParamTypes.Speed);

        //If buff
        if(this.Buffs != null)
        {
            // Stacks the same way as damage, using the acceleration coefficient.
            if (this.Buffs.IsBuffActive((int)Buffs.BuffsType.SpeedWithSpeeder))
            {
                speed *= Abilities.AccelerationCoef;
            }
        }

        //if abil
        if (Abilities != null && Abilities.IsNowUsedAbility((global::Abilities.eType.Acceleration)))
        {
            speed *= Abilities.AccelerationCoef;
        }

        return speed;
    }

    /// <summary>
    /// Gets the current speed coeficient.
    /// </summary>
    /// <returns></returns>
    public float GetSpeedIncreaceCoef()
    {
        // Ratio of improved speed to basic speed; basic 5 with improve 1 and no boosts gives 1.2.
        return GetSpeedFromImprove() / RemoteSettingsMonster.Link.GetBasicSpeed();
    }

    #endregion

    //create fight where movebody and dust
    public void OnCollStay(GameObject coll)
    {
        // Both timers drop by Time.deltaTime on each call, not by wall-clock time.
        if (_delaySoundDamage > 0) _delaySoundDamage -= Time.deltaTime;

        // A fight is resolved only when the cooldown has run out and this monster is tagged Enemy;
        // a player's own contacts resolve nothing here.
        if (DamageTimerDelay > 0)
            DamageTimerDelay -= Time.deltaTime;
        else 
            if (this.gameObject.tag == "Enemy")
        {
            var enemy = (Enemy)this;

            if (coll.tag == "Player")
            {
                // The player passed in is the enemy's linkToPlayer, not the colliding object.
                MonstersFighting.PlayerWithEnemy(enemy.linkToPlayer, enemy);
                DamageTimerDelay = BitesManager.Link.delayDamageTimer;

                if (_delaySoundDamage <= 0)
                {
                    // Only sets the sound cooldown to the clip length; nothing is played here.
                    _delaySoundDamage = AudioManager.Link.sourceSound.clip.length;
                }
            }

            if (coll.tag == "Enemy")
            {
                var enemyOther = coll.GetComponent<Enemy>();
                if (enemyOther != null)
                {
                    MonstersFighting.EnemyWithEnemy(enemy, enemyOther);
                }

                // The cooldown restarts even when the other object has no Enemy component.
                DamageTimerDelay = BitesManager.Link.delayDamageTimer;
            }
        }
    }

    public string GetDamageReason()
    {
        // Fixed texts reported when a monster is the damage reason.
        return "Enemies have got you";
    }

    public string GetDamagerName()
    {
        return "Enemy";
    }

    /// <summary>
    /// Hides the skin.
    /// </summary>
    public void HideSkin()
    {
        // Clears the shared meshes on the three renderers, so Skin must already be built.
        Skin.Body.sharedMesh = null;
        Skin.ForeLimbs.sharedMesh = null;
        Skin.HindLimbs.sharedMesh = null;
    }

    #region IBehaviourObject

    public Vector3 GetPosition()
    {
        // Local position, so it is relative to the parent when the monster is nested.
        return this.bodyTransform.localPosition;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public Rigidbody GetRigidbody()
    {
        return this.rigidBody;
    }

    public IAnimationController GetAnimationController()
    {
        return this.animationController;
    }

    public Transform GetTransform()
    {
        return this.bodyTransform;
    }

    public bool IsCanMove()
    {
        // Being frozen blocks movement whatever the status; otherwise only Alive may move.
        if (this.MonsterFreeze == FreezeStatus.StatusType.Freezed)
        {
            return false;
        }

        if (this.MonsterStatus == eMonsterStatus.Alive)
        {
            return true;
        }

        return false;
    }

    #endregion

    public StandartPhysics.Motion GetMotionSystem()
    {
        return this.MotionSystem;
    }

    public override bool Equals(object obj)
    {
        // Equality means the same GameObject. Unity's == makes a destroyed gameObject compare as
        // null, so a destroyed monster equals nothing.
        var mon = obj as Monster;

        if (mon == null)
            return false;

        if (gameObject == null)
            return false;

        if (object.ReferenceEquals(gameObject, mon.gameObject))
            return true;

        return false;
    }

    public Handler CreateSatellite()
    {
        // Returns null without creating anything when no object carries the container tag.
        var containerSatellites = GameObject.FindGameObjectWithTag("SatellitesContainer");
        if (containerSatellites == null)
            return null;

        Transform parentContSatellites = containerSatellites.transform;

        GameObject newSatellite = Instantiate(PrefabsSatellites.Link.prefabSatellite,
            new Vector3(-100, 0, 0), new Quaternion(0, 0, 0, 0));

        newSatellite.transform.SetParent(parentContSatellites);

        Handler satellitesHandler = newSatellite.GetComponent<Handler>();
        // The owner is assigned before SpawnUnderMonster is called.
        satellitesHandler.OwnerMonster = this;
        satellitesHandler.SpawnUnderMonster();

        return satellitesHandler;
    }

    /// <summary>
    /// PreDeath counts as dead for movement but not for taking damage.
    /// </summary>
    public enum eMonsterStatus
    {
        Alive,
        PreDeath,
        Death
    }
}
