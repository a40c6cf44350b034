using UnityEngine;

/// <summary>
/// A bot monster. Its SporeAI.Handler moves it; contact with the player or another bot starts a
/// fight (Monster.OnCollStay). A dead bot is hidden and comes back after RespawnTime at a free
/// place.
/// </summary>
public class Enemy : Monster, ISporeAIController
{
    private const float RespawnTime = 5f;

    /// <summary>
    /// The bot's level; older bots bite harder (RemoteSettingsMonster.GetBotDamageCoef).
    /// </summary>
    public int BotLevel;

    internal Player linkToPlayer;

    private float _respawnTimer;

    void Awake()
    {
        BaseAwake();
        Level = BotLevel;

        // Bots wear the start kit and have no upgrades or abilities.
        Skin = new MonsterSkin(this);
        ImproveParam = new ImproveParams(this);
        Buffs = new Buffs(this);

        CreateStatusBarUnderMonster();
    }

    void OnEnable()
    {
        DelegatesManager.OnMonsterDeath += OnMonsterDeath;
    }

    void OnDisable()
    {
        DelegatesManager.OnMonsterDeath -= OnMonsterDeath;
    }

    void Start()
    {
        linkToPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        Weapon.ChangeWeaponType(Weapon.GetWeaponType(), Weapon.GetWeaponViewID());
        Skin.UpdateSkin(updateMonsterBody: true);
        Health = MaxHealth;
        StatusBar.UpdateHealth(Health, MaxHealth);
        BitesManager.Link.AddEnemy(this);
        isLoaded = true;
    }

    void Update()
    {
        BaseUpdate();
        Buffs.Update();

        if (MonsterStatus == eMonsterStatus.Death)
        {
            _respawnTimer -= Time.deltaTime;
            if (_respawnTimer <= 0)
            {
                Respawn();
            }
        }
    }

    void OnCollisionStay(Collision collision)
    {
        OnCollStay(collision.gameObject);
    }

    public float GetOlderBotDamageCoef()
    {
        return RemoteSettingsMonster.Link.GetBotDamageCoef(Level);
    }

    private void OnMonsterDeath(Monster monster, IDamageReason killer)
    {
        if (monster != this)
        {
            return;
        }
        MonsterStatus = eMonsterStatus.Death;
        animationController.ResetAnimation();
        HideSkin();
        Weapon.HideWeapon();
        Collider.enabled = false;
        BitesManager.Link.DeleteEnemy(this);
        _respawnTimer = RespawnTime;
    }

    /// <summary>
    /// Places the bot at a free place away from the player and brings it back at full health.
    /// </summary>
    public void Respawn()
    {
        SpawnObject(gameObject, GetObjectRadius(gameObject), GameConstants.DistanceEnemySpawnRegardingPlayer, 5f);
        rigidBody.velocity = Vector3.zero;

        if (MonsterStatus == eMonsterStatus.Death)
        {
            BitesManager.Link.AddEnemy(this);
        }
        MonsterStatus = eMonsterStatus.Alive;
        Collider.enabled = true;
        Buffs.DeActivateAllBuffs();
        StatusBar.HideIcon();
        StatusBar.StopRotateIcon();
        Weapon.ChangeWeaponType(Weapon.GetWeaponType(), Weapon.GetWeaponViewID());
        Skin.UpdateSkin(updateMonsterBody: true);
        SetHealth(MaxHealth);

        SporeAI.Delegates.ChangeBotBehaviour.Invoke(this, SporeAI.Handler.BehaviourType.Idle, null);
    }
}
