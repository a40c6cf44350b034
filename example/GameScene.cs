/*
 * Creates the Game scene's objects and wires their references and button actions, in an order
 * where each object exists before anything points at it. Shared.Managers comes first so the shared
 * catalogues are in place, then the player and three bots, then the managers, the HUD and the
 * end-of-round menu, and last the prey, traps, water and border walls. Each private helper builds
 * one kind of object and returns the component that Build keeps working on; Prey, Trap and Box
 * also set its position and collider.
 */
using UnityEngine;
using UnityEngine.UI;
using WalkingFood;
using static Build;

// The "Game" scene as its scene file holds it: managers, HUD and menus, the player, bots, prey, food, traps.
public static class GameScene
{
    public static void Build()
    {
        Transform m = Shared.Managers("GameManagers");
        Add<MarkController>("RateGamePopup");
        Player player = Shared.Player("Player");
        // Bots stand at x -10, 0 and 10 along z 12, with bot levels 0, 1 and 2 taken from the same
        // loop index.
        for (int i = 0; i < 3; i++) Shared.Enemy("Bot" + i, new Vector3(-10 + 10 * i, 0, 12), i);
        Add<GameManager>("GameManager", m);
        Add<GameModeManager>("GameModeManager", m);
        Add<MapManager>("MapManager", m);
        Add<PlayerQuest>("PlayerQuest", m);
        var bites = Add<BitesManager>("BitesManager", m);
        // The player is created before BitesManager, so this reference and the ability button's
        // UseAbility action below have an object to point at.
        bites.player = player;
        var effects = Add<EffectsManager>("EffectsManager", m);
        effects.Effects = new[] { Effect("GrenadeExplosion"), Effect("Death"), Effect("MonsterDamage") };
        var food = Add<FoodManager>("FoodManager", m);
        // The food prefab gets a trigger capsule of radius 0.5 and the Food component after Prefab
        // returns it.
        food.FoodPrefab = Prefab(Obj("Food", null, "Food"));
        var fc = food.FoodPrefab.AddComponent<CapsuleCollider>();
        fc.radius = 0.5f;
        fc.isTrigger = true;
        food.FoodPrefab.AddComponent<Food>();

        // HUD
        var hud = Add<GI_UIElements>("HUD");
        Transform h = hud.transform;
        hud.DNACount = Text("DNACount", h);
        hud.Timer = new UIGameModeTimer { panel = Obj("TimerPanel", h) };
        hud.Timer.text = Text("TimerText", hud.Timer.panel.transform);
        hud.AbilityButton = new UIAbilityButton { BackImage = Image("AbilityBack", h), FrontImage = Image("AbilityFront", h) };
        OnClick(hud.AbilityButton.BackImage.gameObject, player.UseAbility);
        // One sprite per ability type, with slot i keyed by the name of eType value i, so the
        // enum's values are expected to run from 0 without gaps.
        hud.sprAbilitySprites = new Sprite[System.Enum.GetValues(typeof(Abilities.eType)).Length];
        for (int i = 0; i < hud.sprAbilitySprites.Length; i++) hud.sprAbilitySprites[i] = Spr("Ability_" + (Abilities.eType)i);
        hud.Joystick = Add<CnControls.SimpleJoystick>("Joystick", h);
        var facebook = Off(Obj("RecomFacebook", h));
        Text("RecomFacebookText", facebook.transform, "Like us on Facebook");
        hud.RecomFacebook = facebook.AddComponent<MI_RecomendationFacebook>();
        hud.UIBuffs = Add<UIBuffs>("Buffs", h);
        hud.UIBuffs.BuffPanel = hud.UIBuffs.gameObject.AddComponent<RectTransform>();
        hud.UIBuffs.Element = new GameObject[Buffs.MAX_COUNT_BUFFS];
        hud.UIBuffs.ElementFill = new Image[Buffs.MAX_COUNT_BUFFS];
        // Each of the MAX_COUNT_BUFFS slots is an image named after its BuffsType, with a fill
        // image as its child.
        for (int i = 0; i < Buffs.MAX_COUNT_BUFFS; i++)
        {
            string name = "Buff" + (Buffs.BuffsType)i;
            hud.UIBuffs.Element[i] = Image(name, hud.UIBuffs.transform, name).gameObject;
            hud.UIBuffs.ElementFill[i] = Image(name + "Fill", hud.UIBuffs.Element[i].transform);
        }
        bites.simpleGameMode = new[] { Obj("SimpleFightHint", h) };
        bites.biteGameMode = new[] { OnClick(Shared.Button("ButBite", h, "BITE"), bites.BiteEnemy).gameObject };

        // End of the round: the panel, its three ad offers (Recover, DoubleDNA, SaveDNA), Scavenger's recovery.
        var end = Add<GI_MenuEndGame>("EndGame");
        Transform e = end.transform;
        hud.EndGamePanel = new UIEndGamePanel { objGotDNACount = Obj("GotDNA", e), txtDeathText = Text("DeathText", e) };
        hud.EndGamePanel.txtGotDNACount = Text("GotDNACount", hud.EndGamePanel.objGotDNACount.transform);
        OnClick(Shared.Button("ButNewGame", e, "NEW GAME"), end.OnClickNewGame);
        OnClick(Shared.Button("ButBackToMenu", e, "MENU"), end.OnClickBackToMenu);
        // The order here fixes the indices read just below: 0 is Recover, 1 is DoubleDNA and 2 is
        // SaveDNA.
        end.AdsButtons = new[] { AdsButton("Recover", e, end.ClickOnButtonRewardContinueGame), AdsButton("DoubleDNA", e, end.ClickOnButtonRewardDoubleDNA),
            AdsButton("SaveDNA", e, end.ClickOnButtonRewardSaveDNA) };
        hud.EndGamePanel.objRecoverButton = end.AdsButtons[0].gameObject;
        hud.EndGamePanel.objDoubleDNAButton = end.AdsButtons[1].gameObject;
        hud.EndGamePanel.objSaveDNAButton = end.AdsButtons[2].gameObject;
        // The Scavenger recovery menu starts hidden at the scene root, not under the end-game
        // panel.
        var recover = Off(Obj("RecoverScavenger")).AddComponent<GI_MenuRecoverScavenger>();
        recover.txtBodyText = Text("RecoverText", recover.transform);
        var menu = Add<GI_Menu>("GameMenu");
        menu.UI = hud;
        menu.ScavengerRecoverMenu = recover;
        menu.EndGameMenu = end;

        // The field: prey (parents at the origin), traps, water and the borders.
        var prey = Obj("Prey").transform;
        Beetle leader = null;
        // Each beetle's FollowedBy is the beetle made before it, so Beetle0 has none, Beetle1 has
        // Beetle0 and Beetle2 has Beetle1. All three share group 1 and stand at x 8, 10 and 12.
        for (int i = 0; i < 3; i++)
        {
            var b = Prey<Beetle>("Beetle" + i, prey, new Vector3(8 + 2 * i, 0, -8));
            b.GroupID = 1;
            b.FollowedBy = leader;
            leader = b;
        }
        Prey<Runner>("Runner", prey, new Vector3(-8, 0, -8));
        Prey<WalkingFood.Slider>("Slider", prey, new Vector3(0, 0, -14));

        Transform traps = Add<TrapsManager>("TrapsManager").transform;
        Trap<TrapDebuffDamage>("Cemetery", "Trap_DebuffDamage", 4f, traps);
        Trap<TrapDeceleration>("SlowingZone", "Trap_Deceleration", 4f, traps).DecelerationIcon = Spr("DecelerationIcon");
        for (int i = 0; i < 3; i++)
        {
            var firework = Trap<TrapFirework>("Firework" + i, "Trap_Worm", 1f, traps);
            firework.Id = i;
            firework.Sound = firework.gameObject.AddComponent<AudioSource>();
        }
        // Trap makes every capsule a trigger, so the healing spot and the giant crab are turned
        // back into solid colliders here.
        Trap<TrapMonsterHeal>("HealingSpot", "Trap_MonsterHeal", 3f, traps).GetComponent<CapsuleCollider>().isTrigger = false;
        Trap<TrapGigantCrab>("GiantCrab", "Trap_GigantCrab", 2f, traps).GetComponent<CapsuleCollider>().isTrigger = false;
        Box(Add<TrapWater>("Water", null, "Water").gameObject, new Vector3(0, 0, 36), new Vector3(80, 2, 4), true);
        // Walls 0 and 1 stand at x -41 and 41, 2 units thick and 84 long along z. Walls 2 and 3
        // are the same at z -41 and 41, so the four meet and close a square.
        for (int i = 0; i < 4; i++)
        {
            bool x = i < 2;
            float side = i % 2 == 0 ? -41 : 41;
            Box(Obj("LevelBorder" + i, null, "LevelBorder"), x ? new Vector3(side, 0, 0) : new Vector3(0, 0, side),
                x ? new Vector3(2, 4, 84) : new Vector3(84, 4, 2), false);
        }
    }

    static GameObject Effect(string name)
    {
        var go = Obj("Effect" + name);
        go.AddComponent<ParticleSystem>();
        return Prefab(go);
    }

    static AdsButton AdsButton(string name, Transform parent, System.Action onClick)
    {
        // The ad button starts hidden with an empty caption. Its caption Text is found as child 0,
        // which is the only child that Shared.Button gives a button.
        var b = OnClick(Off(Shared.Button("Ads" + name, parent, "")), onClick).gameObject.AddComponent<AdsButton>();
        b.text = b.transform.GetChild(0).GetComponent<Text>();
        return b;
    }

    static void Box(GameObject go, Vector3 at, Vector3 size, bool trigger)
    {
        go.transform.position = at;
        var c = go.AddComponent<BoxCollider>();
        c.size = size;
        c.isTrigger = trigger;
    }

    /// <summary>
    /// Prey use the same AI handler settings as the bots, a detection radius of 6 and a goal
    /// distance of 1. Their model is an empty child named after the prey plus Model, kept as
    /// PrefabObject.
    /// </summary>
    static T Prey<T>(string name, Transform parent, Vector3 at) where T : WalkingFood.WalkingFood
    {
        var go = Obj(name, parent);
        go.transform.position = at;
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>().radius = 0.5f;
        go.AddComponent<Animator>().AddState("Idle", 0f, null);
        var h = go.AddComponent<SporeAI.Handler>();
        h.DetectionRadius = 6;
        h.GoalReachedDistance = 1;
        var p = go.AddComponent<T>();
        p.PrefabObject = Obj(name + "Model", go.transform);
        return p;
    }

    /// <summary>
    /// Trap objects go under the traps parent with the given tag, and every trap's capsule starts
    /// as a trigger of the given radius.
    /// </summary>
    static T Trap<T>(string name, string tag, float radius, Transform traps) where T : Component
    {
        var go = Obj(name, traps, tag);
        var c = go.AddComponent<CapsuleCollider>();
        c.radius = radius;
        c.isTrigger = true;
        return go.AddComponent<T>();
    }
}
