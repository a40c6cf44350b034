/*
 * Builds the pieces both scenes need: the manager group every scene has, the monsters with the
 * child objects their components look for, and the prefabs and catalogues that persist across
 * scenes. Managers is the entry point. It creates RemoteSettingHelper, then calls Persistent only
 * while PrefabsManager.Link is unset. Player and Enemy share one body built by Monster, and Button
 * is the menu button helper that the scene builders call throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

// Scene pieces both scenes hold: the kept catalogues, the per-scene managers, monsters, prefabs.
public static class Shared
{
    // Kept by DontDestroyOnLoad: built with the first Menu scene only, before any monster.
    public static void Persistent()
    {
        var prefabs = Add<PrefabsManager>("PrefabsManager");
        prefabs.StatusBar = Prefab(StatusBar());
        var skins = Add<PrefabsMonsterSkin>("PrefabsMonsterSkin");
        // The skin, ability and satellite catalogues are read from Catalog's data files, while
        // Weapons fills the weapon manager's Guns in place.
        skins.Skin = Catalog.Skins();
        skins.AlphaAndMisc = new[] { Art<Material>("Alpha"), Art<Material>("Misc") };
        Add<PrefabsAbilities>("PrefabsAbilities").PoolAbilitiesData = Catalog.Abilities();
        var satellites = Add<PrefabsSatellites>("PrefabsSatellites");
        satellites.PoolSatellitesData = Catalog.Satellites();
        satellites.prefabSatellite = Prefab(Satellite());
        Catalog.Weapons(Add<Weapons.WeaponsManager>("WeaponsManager"));
        Add<RemoteSettingsMonster>("RemoteSettingsMonster");
    }

    // Managers each scene holds (RemoteSettingHelper first: the catalogues read it in their Start).
    public static Transform Managers(string name)
    {
        Transform m = Obj(name).transform;
        Add<RemoteSettingHelper>("RemoteSettingHelper", m);
        if (!PrefabsManager.Link) Persistent();
        var audio = Add<AudioManager>("AudioManager", m);
        audio.sourceMusic = Audio("Music", m);
        audio.sourceSound = Audio("Sound", m);
        audio.sourceButtonClick = Audio("ButtonClick", m);
        audio.sourceShopBuy = Audio("ShopBuy", m);
        Add<AdsManager>("AdsManager", m);
        Add<Analytics>("Analytics", m);
        Achievements(Add<AchievementsManager>("AchievementsManager", m));
        return m;
    }

    static AudioSource Audio(string name, Transform parent)
    {
        var s = Add<AudioSource>(name, parent);
        // Each source gets a new AudioClip with the same name as the source.
        s.clip = new AudioClip { name = name };
        return s;
    }

    // Data/Achievements.json: entry i is Achievement.eType i.
    static void Achievements(AchievementsManager manager)
    {
        string text = System.IO.File.ReadAllText(System.IO.Path.Combine(Host.DataDir, "Achievements.json"));
        // IncludeFields lets the serializer fill public fields as well as properties, and the
        // converter reads enum values that are written as their names.
        var options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        options.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter());
        manager.Achievements = System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.List<Achievement>>(text, options);
        // After loading, each achievement's icon is looked up as Achievement_ followed by its
        // Name.
        foreach (Achievement a in manager.Achievements) a.Icon = Spr("Achievement_" + a.Name);
    }

    // The player's monster: tagged "Player", with the weapon child and the body the code looks for.
    public static Player Player(string name)
    {
        return Monster(name, "Player").AddComponent<Player>();
    }

    public static Enemy Enemy(string name, Vector3 at, int level)
    {
        GameObject go = Monster(name, "Enemy");
        go.transform.position = at;
        // Bots use the same handler settings as prey: a detection radius of 6 and a goal distance
        // of 1.
        var h = go.AddComponent<SporeAI.Handler>();
        h.DetectionRadius = 6;
        h.GoalReachedDistance = 1;
        var e = go.AddComponent<Enemy>();
        e.BotLevel = level;
        return e;
    }

    static GameObject Monster(string name, string tag)
    {
        var go = Obj(name, null, tag);
        go.AddComponent<Rigidbody>();
        // Monsters get a capsule of radius 1, twice the 0.5 that prey and food use.
        go.AddComponent<CapsuleCollider>().radius = 1f;
        var model = Obj(name + "Model", go.transform);
        model.AddComponent<Animator>().AddState("Idle", 0f, null);
        // The three renderers carry the skin part names Body, ForeLimbs and HindLimbs; no renderer
        // is made for Misc.
        foreach (string part in new[] { "Body", "ForeLimbs", "HindLimbs" })
            Add<SkinnedMeshRenderer>(part, model.transform);
        var weapon = Obj(name + "Weapon", go.transform);
        weapon.AddComponent<MeshFilter>();
        // The gloves sit under the weapon object, tagged GlovesLeft and GlovesRight, each with its
        // own MeshFilter.
        Obj(name + "GloveLeft", weapon.transform, "GlovesLeft").AddComponent<MeshFilter>();
        Obj(name + "GloveRight", weapon.transform, "GlovesRight").AddComponent<MeshFilter>();
        weapon.AddComponent<Weapons.Weapon>().SrcAudio = weapon.AddComponent<AudioSource>();
        return go;
    }

    // The status bar prefab each monster gets under it: the health fill and the "Icon".
    static GameObject StatusBar()
    {
        var go = Obj("StatusBar");
        go.AddComponent<MonsterStatusBar>();
        var fill = Obj("HealthFill", go.transform);
        // The health fill is a sprite sized 1 by 0.1, placed beside the status bar's Icon child.
        fill.AddComponent<SpriteRenderer>().size = new Vector2(1, 0.1f);
        fill.AddComponent<FillSpriteRenderer>();
        Add<SpriteRenderer>("Icon", go.transform);
        return go;
    }

    static GameObject Satellite()
    {
        var go = Obj("Satellite");
        go.AddComponent<MeshFilter>();
        go.AddComponent<Satellites.Handler>();
        return go;
    }

    // A menu button: an image with its caption.
    public static GameObject Button(string name, Transform parent, string caption)
    {
        // The caption Text is the button's only child, so callers can find it as child 0.
        var b = Image(name, parent, name);
        Text(name + "Text", b.transform, caption);
        return b.gameObject;
    }
}
