using UnityEngine;
using UnityEngine.UI;
using WalkingFood;
using static Build;

// The "Game" scene as its scene file holds it: managers, HUD and menus, the player, bots, prey, food, traps.
public static class GameScene
{
    public static void Build()
    {
        Transform managers = Obj("GameManagers").transform;
        Shared.Managers(managers);
        Player player = Shared.Player("Player");
        var bites = Add<BitesManager>("BitesManager", managers);
        bites.player = player;

        // HUD
        var hud = Add<GI_UIElements>("HUD");
        Transform h = hud.transform;
        hud.DNACount = Text("DNACount", h);
        hud.Timer = new UIGameModeTimer { panel = Obj("TimerPanel", h) };
        hud.Timer.text = Text("TimerText", hud.Timer.panel.transform);
        hud.AbilityButton = new UIAbilityButton { BackImage = Image("AbilityBack", h), FrontImage = Image("AbilityFront", h) };
        hud.sprAbilitySprites = new Sprite[System.Enum.GetValues(typeof(Abilities.eType)).Length];
        for (int i = 0; i < hud.sprAbilitySprites.Length; i++) hud.sprAbilitySprites[i] = Spr("Ability_" + (Abilities.eType)i);
        hud.Joystick = Add<CnControls.SimpleJoystick>("Joystick", h);
        hud.RecomFacebook = Off(Text("RecomFacebook", h, "Like us on Facebook").gameObject).AddComponent<MI_RecomendationFacebook>();
        hud.UIBuffs = Add<UIBuffs>("Buffs", h);
        hud.UIBuffs.BuffPanel = hud.UIBuffs.gameObject.AddComponent<RectTransform>();
        hud.UIBuffs.Element = new GameObject[Buffs.MAX_COUNT_BUFFS];
        hud.UIBuffs.ElementFill = new Image[Buffs.MAX_COUNT_BUFFS];
        for (int i = 0; i < Buffs.MAX_COUNT_BUFFS; i++)
        {
            string name = "Buff" + (Buffs.BuffsType)i;
            hud.UIBuffs.Element[i] = Image(name, hud.UIBuffs.transform, name).gameObject;
            hud.UIBuffs.ElementFill[i] = Image(name + "Fill", hud.UIBuffs.Element[i].transform);
        }
        var bite = Text("ButBite", h, "BITE").gameObject;
        bites.simpleGameMode = new[] { Obj("SimpleFightHint", h) };
        bites.biteGameMode = new[] { bite };

        // End of the round: the panel, its three ad offers (Recover, DoubleDNA, SaveDNA), Scavenger's recovery.
        var end = Add<GI_MenuEndGame>("EndGame");
        Transform e = end.transform;
        hud.EndGamePanel = new UIEndGamePanel
        {
            objGotDNACount = Obj("GotDNA", e),
            txtDeathText = Text("DeathText", e),
        };
        hud.EndGamePanel.txtGotDNACount = Text("GotDNACount", hud.EndGamePanel.objGotDNACount.transform);
        Text("ButNewGame", e, "NEW GAME");
        Text("ButBackToMenu", e, "MENU");
        end.AdsButtons = new[] { Shared.AdsButton("Recover", e), Shared.AdsButton("DoubleDNA", e), Shared.AdsButton("SaveDNA", e) };
        hud.EndGamePanel.objRecoverButton = end.AdsButtons[0].gameObject;
        hud.EndGamePanel.objDoubleDNAButton = end.AdsButtons[1].gameObject;
        hud.EndGamePanel.objSaveDNAButton = end.AdsButtons[2].gameObject;
        var recover = Add<GI_MenuRecoverScavenger>("RecoverScavenger");
        recover.txtBodyText = Text("RecoverText", recover.transform);
        Off(recover.gameObject);
        Shared.GameMenu(hud, end, recover);

        // Bots
        for (int i = 0; i < 3; i++) Shared.Enemy("Bot" + i, new Vector3(-10 + 10 * i, 0, 12));

        // Prey: a beetle group following its leader, a runner, a slider.
        Beetle leader = null;
        for (int i = 0; i < 3; i++)
        {
            var b = Prey<Beetle>("Beetle" + i, "Food", new Vector3(8 + i, 0, -8));
            b.GroupID = 1;
            b.FollowedBy = leader;
            leader = b;
        }
        Prey<Runner>("Runner", "Food", new Vector3(-8, 0, -8));
        Prey<WalkingFood.Slider>("Slider", "Slider", new Vector3(0, 0, -14));

        // Traps
        var traps = Shared.TrapsManager(managers);
        Trap<TrapDebuffDamage>("Cemetery", "Trap_DebuffDamage", 4f, traps);
        Trap<TrapDeceleration>("SlowingZone", "Trap_Deceleration", 4f, traps).DecelerationIcon = Spr("DecelerationIcon");
        var firework = Trap<TrapFirework>("Firework", "Trap_Worm", 1f, traps);
        firework.Sound = firework.gameObject.AddComponent<AudioSource>();
        Trap<TrapMonsterHeal>("HealingSpot", "Trap_MonsterHeal", 3f, traps).GetComponent<CapsuleCollider>().isTrigger = false;
        Trap<TrapGigantCrab>("GiantCrab", "Trap_GigantCrab", 2f, traps);
        var water = Add<TrapWater>("Water", null, "Water");
        water.transform.position = new Vector3(0, 0, 40);
        var wc = water.gameObject.AddComponent<BoxCollider>();
        wc.size = new Vector3(80, 2, 4);
        wc.isTrigger = true;
    }

    static T Prey<T>(string name, string tag, Vector3 at) where T : WalkingFood.WalkingFood
    {
        var go = Obj(name, null, tag);
        go.transform.position = at;
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>().radius = 0.5f;
        go.AddComponent<Animator>();
        go.AddComponent<SporeAI.Handler>();
        var p = go.AddComponent<T>();
        p.PrefabObject = Obj(name + "Model", go.transform);
        return p;
    }

    static T Trap<T>(string name, string tag, float radius, object traps) where T : Component
    {
        var go = Obj(name, null, tag);
        var c = go.AddComponent<CapsuleCollider>();
        c.radius = radius;
        c.isTrigger = true;
        var t = go.AddComponent<T>();
        Shared.AddTrap(traps, t);
        return t;
    }
}
