using System.Reflection;
using UnityEngine;
using WalkingFood;
using Xunit;

// Prey and fights in the Game scene, and the rules they rest on.
public class PreyFightTests : HostTest
{
    Player player;

    void StartRound(string mode = "Classic")
    {
        Run("frames 2", "tap ButGameMode", "tap But" + mode, "frames 70");
        player = Get<Player>("Player");
    }

    // Monster.Buffs, Abilities and MonsterStatus are internal to the game.
    static object Field(object obj, string name)
    {
        return typeof(Monster).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
    }

    static void SetDead(Monster m)
    {
        typeof(Monster).GetField("MonsterStatus", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m, Monster.eMonsterStatus.Death);
    }

    static Buffs BuffsOf(Monster m)
    {
        return (Buffs)Field(m, "Buffs");
    }

    // A bot held still (its AI off) at an offset from the player, turned to a yaw.
    Enemy Place(string bot, Vector3 offset, float yaw)
    {
        var e = Get<Enemy>(bot);
        e.GetComponent<SporeAI.Handler>().enabled = false;
        e.transform.position = player.transform.position + offset;
        e.transform.rotation = Quaternion.Euler(0, yaw, 0);
        return e;
    }

    // Puts a prey on the player; the next frame's contact eats it.
    void Feed(WalkingFood.WalkingFood prey)
    {
        prey.transform.position = player.transform.position + new Vector3(0.5f, 0, 0);
        Run("frames 1");
    }

    static int FoodCount()
    {
        int n = 0;
        foreach (GameObject go in Engine.AllObjects)
        {
            if (go.activeInHierarchy && go.tag == "Food") n++;
        }
        return n;
    }

    static int RoundDNA()
    {
        return PlayerPrefs.GetInt("Data_GotDNAperRound");
    }

    void UseAbility(Abilities.eType type)
    {
        PlayerPrefs.SetInt("AbilitySelected", (int)type);
        Run("tap AbilityBack");
    }

    [Fact]
    public void PreyWalkAreEatenPayAndComeBack()
    {
        StartRound();
        Beetle leader = Get<Beetle>("Beetle0"), eaten = Get<Beetle>("Beetle1"), last = Get<Beetle>("Beetle2");
        Vector3 slider = Get<Slider>("Slider").transform.position;
        Run("frames 60");
        Assert.NotEqual(slider, Get<Slider>("Slider").transform.position);
        Assert.True(Vector3.Distance(eaten.transform.position, leader.transform.position) < 3f);

        Feed(eaten);
        Assert.Equal(10, RoundDNA());
        Assert.Equal(4f + 1.5f, leader.GetActualSpeed());
        Assert.Equal(4f + 1.5f, last.GetActualSpeed());
        Assert.True(eaten.gameObject.activeSelf);
        Assert.True(Vector3.Distance(eaten.transform.position, leader.transform.position) < 2.5f);

        var runner = Get<Runner>("Runner");
        int food = FoodCount();
        Feed(runner);
        Assert.Equal(10 + 30, RoundDNA());
        Assert.Equal(food + 3, System.Text.RegularExpressions.Regex.Matches(Screen(), "\nfood Food\\(Clone\\) at ").Count);
        Assert.True(Vector3.Distance(runner.transform.position, player.transform.position) > 10f);
        Assert.Contains("prey Runner at", Screen());
        NoErrors();
    }

    [Fact]
    public void ScavengerIsWonAtItsTarget()
    {
        StartRound("Scavenger");
        for (int i = 0; i < 4 && RoundDNA() < 100; i++)
        {
            Feed(Get<Runner>("Runner"));
            Run("frames 1"); // apart for a frame, so that the next contact is a new one
        }
        Assert.Equal(GameManager.eGameStatus.EndGame, GameManager.Link.GetGameStatus());
        Assert.Matches("text DeathText: You win! You get \\d+ DNA", Screen());
        Assert.True(player.PlayerData.GetPlayerDNA() >= 200); // the round's DNA, twice
        NoErrors();
    }

    [Fact]
    public void ContactFightKillsTheBotWhichComesBack()
    {
        StartRound();
        Enemy bot = Place("Bot0", new Vector3(0, 0, 1.5f), 180);
        Run("frames 10");
        Assert.Equal(90f, bot.Health);
        Assert.Equal(90f, player.Health);

        Run("frames 150");
        Assert.False(bot.IsCanMove());
        Assert.False(bot.GetComponent<Collider>().enabled);
        Assert.Equal(10f, player.Health);
        Assert.Equal(1, player.AchievementData.GetAchievementStatus(Achievement.eType.Exterminator).CompletedSteps);

        Run("frames 150");
        Assert.True(bot.IsCanMove());
        Assert.Equal(100f, bot.Health);
        Assert.True(Vector3.Distance(bot.transform.position, player.transform.position) >= 20f);
        NoErrors();
    }

    [Fact]
    public void BotKillsThePlayerAndTheEndScreenSaysWhy()
    {
        StartRound();
        Place("Bot2", new Vector3(0, 0, 1.5f), 180); // level 2 bites 1.5 times harder
        Run("frames 240");
        Assert.False(player.IsCanMove());
        Assert.Contains("text DeathText: Enemies have got you", Screen());
        NoErrors();
    }

    [Fact]
    public void KeyWBitesTheBotInFrontInAddBites()
    {
        Host.Start(null, 1, BitesManager.gameMode.AddBites); // as `--fight AddBites`
        StartRound();
        Assert.Contains("image ButBite: ButBite", Screen());
        Enemy bot = Place("Bot0", new Vector3(0, 0, 2.5f), 180);
        Run("key W");
        Assert.Equal(100f - 10f / 1.5f, bot.Health, 3);
        NoErrors();
    }

    // SimpleFight: the player bites when facing the bot or behind it, the bot when facing the player
    // or behind it; in AddBites contact only hurts the player (the player bites with the key).
    [Theory]
    [InlineData(1.5f, 180f, false, true, true)]  // face to face: both
    [InlineData(1.5f, 0f, false, false, true)]   // the player behind the bot: only the bot is hurt
    [InlineData(-1.5f, 0f, false, true, false)]  // the bot behind the player: only the player is hurt
    [InlineData(1.5f, 180f, true, true, false)]  // face to face in AddBites: only the player
    public void ContactFightFollowsAnglesAndMode(float z, float yaw, bool addBites, bool playerHurt, bool botHurt)
    {
        StartRound();
        if (addBites) Get<BitesManager>("BitesManager").GameMode = BitesManager.gameMode.AddBites;
        Enemy bot = Place("Bot0", new Vector3(0, 0, z), yaw);
        Run("frames 5");
        Assert.Equal(playerHurt, player.Health < 100f);
        Assert.Equal(botHurt, bot.Health < 100f);
    }

    // Bot against bot: the one behind bites the one ahead; face to face both are hurt.
    [Theory]
    [InlineData(180f, true, true)]
    [InlineData(0f, false, true)]
    public void BotsFightEachOther(float frontYaw, bool rearHurt, bool frontHurt)
    {
        StartRound();
        Enemy rear = Place("Bot0", new Vector3(20, 0, 20), 0);
        Enemy front = Place("Bot1", new Vector3(20, 0, 21.5f), frontYaw);
        Run("frames 5");
        Assert.Equal(rearHurt, rear.Health < 100f);
        Assert.Equal(frontHurt, front.Health < 100f);
    }

    // A bite reaches the nearest bot under 3 units that faces the player or has its back to it.
    [Theory]
    [InlineData(2.5f, 180f, true)]
    [InlineData(2.5f, 0f, true)]
    [InlineData(-2.5f, 0f, false)]
    [InlineData(3.5f, 180f, false)]
    public void BiteNeedsAngleAndDistance(float z, float yaw, bool bitten)
    {
        StartRound();
        Enemy bot = Place("Bot0", new Vector3(0, 0, z), yaw);
        Get<BitesManager>("BitesManager").BiteEnemy();
        Assert.Equal(bitten, bot.Health < 100f);
    }

    [Theory]
    [InlineData("none", 90f)]
    [InlineData("immortal", 100f)]
    [InlineData("invulnerable", 100f)]
    [InlineData("dead target", 100f)]
    [InlineData("dead attacker", 100f)]
    public void TakeDamageGuards(string guard, float healthAfter)
    {
        StartRound();
        Enemy bot = Get<Enemy>("Bot0");
        if (guard == "immortal") BuffsOf(player).ActivateBuff(Buffs.BuffsType.Immortal, 10);
        if (guard == "invulnerable") UseAbility(Abilities.eType.Invulnerability);
        if (guard == "dead target") SetDead(player);
        if (guard == "dead attacker") SetDead(bot);
        player.TakeDamage(10, bot);
        Assert.Equal(healthAfter, player.Health);
    }

    [Fact]
    public void DeathIsRaisedOnceAndOnlyDuringTheGame()
    {
        StartRound();
        Enemy bot = Get<Enemy>("Bot0");
        int deaths = 0;
        DelegatesManager.OnMonsterDeath += (m, k) => deaths++;
        bot.TakeDamage(150, player);
        bot.TakeDamage(150, player);
        Assert.Equal(1, deaths);

        player.TakeDamage(150, Get<Enemy>("Bot1"));
        Assert.Equal(2, deaths);
        Enemy other = Get<Enemy>("Bot2");
        other.TakeDamage(150, null, new TextDamageReason("x", "y"));
        Assert.Equal(2, deaths); // the round has ended
    }

    [Fact]
    public void FrozenBotNeitherMovesNorBitesUntilItThaws()
    {
        StartRound();
        Enemy bot = Place("Bot0", new Vector3(0, 0, 1.5f), 180);
        bot.Freeze(1f);
        Run("frames 10");
        Assert.False(bot.IsCanMove());
        Assert.Equal(100f, player.Health);
        Assert.True(bot.Health < 100f);
        Run("frames 30");
        Assert.True(bot.IsCanMove());
    }

    // Damage and speed: the buff and the ability each multiply by 1.5; Deceleration halves the speed.
    [Theory]
    [InlineData(false, false, 1f)]
    [InlineData(true, false, 1.5f)]
    [InlineData(false, true, 1.5f)]
    [InlineData(true, true, 2.25f)]
    public void BuffAndAbilityMultiplyDamageAndSpeed(bool buff, bool ability, float coef)
    {
        StartRound();
        if (buff)
        {
            BuffsOf(player).ActivateBuff(Buffs.BuffsType.Stregthening, 100);
            BuffsOf(player).ActivateBuff(Buffs.BuffsType.SpeedWithSpeeder, 100);
        }
        if (ability) UseAbility(Abilities.eType.Strengthening);
        Assert.Equal(10f * coef, player.GetDamageFromImprove(), 3);
        if (ability)
        {
            Run("frames 900"); // both phases of the used ability pass
            UseAbility(Abilities.eType.Acceleration);
        }
        Assert.Equal(5f * coef, player.GetSpeedFromImprove(), 3);
        BuffsOf(player).ActivateBuff(Buffs.BuffsType.Deceleration, 10);
        Assert.Equal(5f * coef * 0.5f, player.GetActualSpeed(), 3);
    }

    // Eaten prey pays its DNA once, twice with the Double DNA buff or ability, four times with both.
    [Theory]
    [InlineData(false, false, 1)]
    [InlineData(true, false, 2)]
    [InlineData(false, true, 2)]
    [InlineData(true, true, 4)]
    public void DoubleDNAMultipliesTheReward(bool buff, bool ability, int times)
    {
        StartRound();
        if (buff) BuffsOf(player).ActivateBuff(Buffs.BuffsType.Double_dna, 10);
        if (ability) UseAbility(Abilities.eType.Double_DNA);
        int dna = player.PlayerData.GetPlayerDNA();
        Feed(Get<Slider>("Slider"));
        Assert.Equal(20 * times, RoundDNA());
        Assert.Equal(dna + 20 * times, player.PlayerData.GetPlayerDNA());
    }

    // Remains drop once at each of 80, 60, 40, 20 % of health (three batches at 5 %), three a batch;
    // a killed runner comes back at full health.
    [Theory]
    [InlineData("59", 0, 241f)]
    [InlineData("60", 3, 240f)]
    [InlineData("60,1", 3, 239f)]
    [InlineData("120", 6, 180f)]
    [InlineData("100,100,100", 21, 300f)]
    public void RunnerDropsRemainsAsItIsHurt(string hits, int remains, float health)
    {
        StartRound();
        var runner = Get<Runner>("Runner");
        int food = FoodCount();
        foreach (string hit in hits.Split(','))
        {
            runner.TakeDamage(float.Parse(hit));
        }
        Assert.Equal(food + remains, FoodCount());
        Assert.Equal(health, runner.Health);
    }

    [Theory]
    [InlineData("Runner")]
    [InlineData("Slider")]
    public void PreyFleesFromTheNearestMonster(string name)
    {
        StartRound();
        var prey = Get<WalkingFood.WalkingFood>(name);
        prey.transform.position = new Vector3(20, 0, -20);
        Place("Bot0", new Vector3(23, 0, -20), 0);
        Place("Bot1", new Vector3(20, 0, -24.5f), 0);
        Run("frames 10");
        Vector3 p = prey.transform.position;
        Assert.True(p.x < 19.5f, "moved away from the nearest bot: " + p);
        Assert.True(Mathf.Abs(p.z + 20) < 0.1f, "not from the other one: " + p);
        Assert.Same(Get<Enemy>("Bot0"), prey.Handler.BehaviourObject);
    }
}
