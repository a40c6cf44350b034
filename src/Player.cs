using UnityEngine;

/// <summary>
/// The player's monster, in the menu (store model) and in the round. In the Game scene it moves
/// by the HUD joystick. It also holds the player's saved data.
/// </summary>
public class Player : Monster
{
    public PlayerData PlayerData;
    public LootboxData LootboxData;
    public Weapons.WeaponData WeaponData;
    public AchievementData AchievementData;

    void Awake()
    {
        BaseAwake();
        Skin = new MonsterSkin(this);
        ImproveParam = new ImproveParams(this);
        Abilities = new Abilities();
        Buffs = new Buffs(this);

        PlayerData = new PlayerData();
        LootboxData = new LootboxData(this);
        WeaponData = new Weapons.WeaponData(this);
        AchievementData = new AchievementData();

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
        // The weapon's own Awake has run by now.
        Weapon.ChangeWeaponType(WeaponData.GetSelectedWeapon().Type, WeaponData.GetSelectedWeapon().ViewID);
        Skin.UpdateElementsStatus();
        Skin.UpdateSkin(updateMonsterBody: true);
        Health = MaxHealth;
        StatusBar.UpdateHealth(Health, MaxHealth);
        isLoaded = true;
    }

    void Update()
    {
        BaseUpdate();
        Buffs.Update();

        // Only the Game scene has the HUD.
        if (GI_Menu.Link != null && IsCanMove())
        {
            Vector2 stick = GI_Menu.Link.UI.Joystick.Direction;
            Move(new Vector3(stick.x, 0, stick.y));
        }
    }

    /// <summary>
    /// The HUD's ability button.
    /// </summary>
    public void UseAbility()
    {
        if (IsCanMove())
        {
            Abilities.UseAbility();
        }
    }

    private void OnMonsterDeath(Monster monster, IDamageReason killer)
    {
        if (monster != this)
        {
            return;
        }
        // Dead and hidden until the round recovers it or a new round starts.
        MonsterStatus = eMonsterStatus.Death;
        animationController.ResetAnimation();
        HideSkin();
        Weapon.HideWeapon();
        Collider.enabled = false;
    }

    /// <summary>
    /// Back alive at full health, shown with the worn skin and weapon, without buffs.
    /// </summary>
    public void Recover()
    {
        MonsterStatus = eMonsterStatus.Alive;
        Collider.enabled = true;
        Buffs.DeActivateAllBuffs();
        StatusBar.HideIcon();
        StatusBar.StopRotateIcon();
        Weapon.ChangeWeaponType(WeaponData.GetSelectedWeapon().Type, WeaponData.GetSelectedWeapon().ViewID);
        Skin.UpdateSkin(updateMonsterBody: true);
        SetHealth(MaxHealth);
    }
}
