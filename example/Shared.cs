using UnityEngine;
using UnityEngine.UI;
using static Build;

// Scene pieces built from the types the helpers are writing now (monsters, round, store, achievements).
// Each method is the part of a scene file that holds one of those objects; fields follow the types' files.
public static class Shared
{
    // DontDestroyOnLoad managers written by the other parts (built with the first Menu scene only).
    public static void Persistent()
    {
        Add<GameMode>("GameMode");
        var weapons = Add<Weapons.WeaponsManager>("WeaponsManager");
        Catalog.Weapons(weapons);
    }

    // Managers each scene holds.
    public static void Managers(Transform parent)
    {
        Add<AudioManager>("AudioManager", parent);
    }

    // The player's monster: tagged "Player", with the weapon child and the body the code looks for.
    public static Player Player(string name)
    {
        GameObject go = Monster(name, "Player");
        return go.AddComponent<Player>();
    }

    public static Enemy Enemy(string name, Vector3 at)
    {
        GameObject go = Monster(name, "Enemy");
        go.transform.position = at;
        go.AddComponent<SporeAI.Handler>();
        return go.AddComponent<Enemy>();
    }

    static GameObject Monster(string name, string tag)
    {
        var go = Obj(name, null, tag);
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>().radius = 1f;
        var body = Obj(name + "Body", go.transform);
        body.AddComponent<Animator>();
        foreach (string part in new[] { "Body", "ForeLimbs", "HindLimbs", "Misc" })
            Obj(name + part, body.transform).AddComponent<MeshFilter>();
        var weapon = Obj(name + "Weapon", go.transform);
        weapon.AddComponent<MeshFilter>();
        Obj(name + "GloveLeft", weapon.transform, "GlovesLeft").AddComponent<MeshFilter>();
        Obj(name + "GloveRight", weapon.transform, "GlovesRight").AddComponent<MeshFilter>();
        weapon.AddComponent<Weapons.Weapon>().SrcAudio = weapon.AddComponent<AudioSource>();
        var heal = Obj(name + "HealEffect", body.transform, "HealEffect");
        heal.AddComponent<ParticleSystem>();
        return go;
    }

    // The status bar prefab each monster gets under it.
    public static GameObject StatusBar()
    {
        var go = Obj("StatusBar");
        var fill = Obj("HealthFill", go.transform);
        fill.AddComponent<SpriteRenderer>();
        fill.AddComponent<FillSpriteRenderer>();
        Obj("TrapIcon", go.transform).AddComponent<SpriteRenderer>();
        go.AddComponent<MonsterStatusBar>();
        return go;
    }

    public static GameObject Satellite()
    {
        var go = Obj("Satellite");
        go.AddComponent<MeshFilter>();
        go.AddComponent<Satellites.Handler>();
        return go;
    }

    public static GameObject AchievementItem()
    {
        var go = Obj("AchievementItem");
        go.AddComponent<UIAchievementsItem>();
        return go;
    }

    public static MI_AchievementsInfoDialog AchievementsInfoDialog(Transform parent)
    {
        return Off(Obj("AchievementsInfoDialog", parent)).AddComponent<MI_AchievementsInfoDialog>();
    }

    public static MI_LooboxInfoDialog LootboxInfoDialog(Transform parent)
    {
        return Off(Obj(parent.name + "InfoDialog", parent)).AddComponent<MI_LooboxInfoDialog>();
    }

    // Loot box / chest model with its clips (state, length, next state, events at its end).
    public static void Animate(GameObject go, bool chest)
    {
        go.AddComponent<Animator>();
        if (chest) go.AddComponent<AnimOpenChest>();
        else go.AddComponent<AnimOpenLootbox>();
    }

    public static AdsButton AdsButton(string name, Transform parent)
    {
        var b = Add<AdsButton>("Ads" + name, parent);
        b.text = Text("Ads" + name + "Text", b.transform);
        return b;
    }

    public static void GameMenu(GI_UIElements hud, GI_MenuEndGame end, GI_MenuRecoverScavenger recover)
    {
        var menu = Add<GI_Menu>("GameMenu");
        menu.UI = hud;
        menu.ScavengerRecoverMenu = recover;
    }

    public static object TrapsManager(Transform parent)
    {
        return Add<TrapsManager>("TrapsManager", parent);
    }

    public static void AddTrap(object traps, Component trap)
    {
    }
}
