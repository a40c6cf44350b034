/*
 * Drives the game scene through the host's scripted commands and checks the HUD, the traps, deaths
 * and the end-of-round screens. Each test starts a round with Round, which taps through the menu
 * to a mode, waits 70 frames and caches the Player, so every other helper needs Round first. Put
 * moves the player and waits two frames. DieAt sets the round clock and then drops the player into
 * the water at InWater. Checks read the text dump from Screen, objects found by name, and
 * PlayerPrefs, and most tests end with NoErrors.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Game scene: the round's HUD, the traps and the round's end.
public class GameTests : HostTest
{
    /// <summary>
    /// The tests treat this point as water: a player put here dies. The trap and bot-goal checks
    /// keep z below 36 less a 2-unit margin and the object's size, e.g. 36 - 2 - 1.5 = 32.5 for bot
    /// goals.
    /// </summary>
    static readonly Vector3 InWater = new Vector3(0, 0, 36);

    /// <summary>
    /// Set by Round; the helpers that move or read the player need Round to have run first.
    /// </summary>
    Player player;

    /// <summary>
    /// Taps ButGameMode, then the mode's button named But plus the mode (such as ButSurvive), and
    /// waits 70 frames for the game scene before looking the Player up by name.
    /// </summary>
    void Round(string mode)
    {
        Run("frames 2", "tap ButGameMode", "tap But" + mode, "frames 70");
        player = Get<Player>("Player");
    }

    // Puts the player somewhere and lets two frames pass (contacts come with the physics step).
    void Put(Vector3 at)
    {
        player.transform.position = at;
        Run("frames 2");
    }

    /// <summary>
    /// SessionTime is the round's elapsed time, so the tests choose the seconds left through it. In
    /// a 60-second Survive round, DieAt(10) leaves 50 seconds and DieAt(59.1) leaves 0.9.
    /// </summary>
    void DieAt(float sessionTime)
    {
        GameManager.Link.SessionTime = sessionTime;
        Put(InWater);
    }

    /// <summary>
    /// False when no object has the name, and also when the object or any of its parents is
    /// inactive.
    /// </summary>
    static bool Shown(string name)
    {
        GameObject go = Host.Find(name);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>
    /// Missing keys read as 0 from the stub PlayerPrefs.
    /// </summary>
    static int Prefs(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// Only active children of TrapsManager count, so the placement checks see just the traps in
    /// play this round.
    /// </summary>
    static List<Transform> Traps()
    {
        var traps = new List<Transform>();
        foreach (Transform t in Get<TrapsManager>("TrapsManager").transform)
        {
            if (t.gameObject.activeSelf) traps.Add(t);
        }
        return traps;
    }

    [Fact]
    public void HudShowsTheRoundAndThePlayerMovesAndUsesTheAbility()
    {
        Round("Survive");
        string screen = Screen();
        // A fresh Survive round shows no DNA yet, the timer in the fifties and no buff icon on the
        // HUD.
        Assert.Contains("text DNACount: 0", screen);
        Assert.Matches("text TimerText: 5\\d", screen);
        Assert.DoesNotContain("image Buff", screen);

        // A stick of (5, 0) pushes right from the origin for 30 frames; z staying at 0 shows the
        // move is along x only.
        Run("stick 5 0", "frames 30", "stick 0 0");
        Assert.Equal(2f, player.transform.position.x, 1); // the stick's length stops at 1: 2 units/s
        Assert.Equal(0f, player.transform.position.z, 1);
        // From x = -38, the same 30-frame push would reach -40, but the player stops at -39.
        Put(new Vector3(-38, 0, 0));
        Run("stick -1 0", "frames 30", "stick 0 0");
        Assert.Equal(-39f, player.transform.position.x, 1); // stopped by the level border (x -40..-42)

        // While the acceleration ability runs, speed is 1.5 times the base 5 (7.5), and its button
        // drains counter-clockwise in white, reaching 0.8 after 29 frames.
        Run("tap AbilityBack", "frames 29");
        Image button = Get<Image>("AbilityFront");
        Assert.Equal(7.5f, player.GetActualSpeed(), 2);
        Assert.Equal(0.8f, button.fillAmount, 2);
        Assert.False(button.fillClockwise);
        Assert.Equal(Color.white, button.color);
        Assert.Contains("image AbilityFront: Ability_Acceleration fill 0.8", Screen());

        // 150 frames later the effect is over. Speed is back to 5, the fill runs clockwise at 0.05
        // and the tint is no longer white.
        Run("frames 150");
        Assert.Equal(5f, player.GetActualSpeed(), 2);
        Assert.Equal(0.05f, button.fillAmount, 2);
        Assert.True(button.fillClockwise);
        Assert.NotEqual(Color.white, button.color);
        NoErrors();
    }

    [Fact]
    public void TrapsBlastHealHurtSlowAndDrown()
    {
        Round("Survive");
        Transform firework = Get<TrapFirework>("Firework0").transform;
        Vector3 fireworkAt = firework.position;
        Enemy bot = Get<Enemy>("Bot0");
        // The bot sits 8 units from the firework on x. One blast leaves both the player and the
        // bot at 5 health and knocks the firework more than a unit off its spot.
        bot.transform.position = fireworkAt + new Vector3(8, 0, 0);
        Put(fireworkAt);
        Assert.Equal(5f, player.GetHealth(), 1);
        Assert.Equal(5f, bot.GetHealth(), 1);
        Assert.True(Vector3.Distance(fireworkAt, firework.position) > 1f);

        // Solid: the healing spot (radius 3) heals a player pushed back to stand against it; the crab (2) stops the player.
        Vector3 spot = Get<TrapMonsterHeal>("HealingSpot").transform.position;
        // Starts 3.5 units from the spot's centre. After 28 frames, health has risen from 5 to 15
        // and the player stands 4 units out.
        Put(spot + new Vector3(3.5f, 0, 0));
        Run("frames 28");
        Assert.Equal(15f, player.GetHealth(), 1);
        Assert.Equal(4f, Vector3.Distance(spot, player.transform.position), 2);
        Vector3 crab = Get<TrapGigantCrab>("GiantCrab").transform.position;
        // From 4 units behind the crab on z, 60 frames of pushing toward it end 3 units from its
        // centre.
        Put(crab + new Vector3(0, 0, -4));
        Run("stick 0 1", "frames 60", "stick 0 0");
        Assert.Equal(3f, Vector3.Distance(crab, player.transform.position), 2);

        // The cemetery's food lies inside it; the player stands inside at the point farthest from it.
        Vector3 cemetery = Get<TrapDebuffDamage>("Cemetery").transform.position, inside = cemetery;
        var food = new List<Vector3>();
        foreach (GameObject go in Engine.AllObjects)
        {
            if (go.name == "Food(Clone)" && Vector3.Distance(go.transform.position, cemetery) < 4f) food.Add(go.transform.position);
        }
        Assert.Equal(3, food.Count);
        // Samples 36 points, 10 degrees apart, on a 4.5-unit ring around the cemetery. It keeps
        // the point whose nearest food is farthest away, so the player stands inside without
        // eating any of the three.
        float best = 0;
        for (int a = 0; a < 36; a++)
        {
            Vector3 at = cemetery + Quaternion.Euler(0, a * 10, 0) * new Vector3(4.5f, 0, 0);
            float near = float.MaxValue;
            foreach (Vector3 f in food) near = Mathf.Min(near, Vector3.Distance(at, f));
            if (near > best) { best = near; inside = at; }
        }
        Put(inside);
        // The debuff icon shows at once, and 30 frames inside take health from 15 to 10.
        Assert.Contains("image BuffTakeDamage:", Screen());
        Run("frames 30");
        Assert.Equal(10f, player.GetHealth(), 1);

        // The slowing zone halves the base speed of 5 to 2.5 within 10 frames. The status bar's
        // Icon shows the DecelerationIcon sprite, turned away from identity.
        Put(Get<TrapDeceleration>("SlowingZone").transform.position);
        Run("frames 10");
        Assert.Equal(2.5f, player.GetActualSpeed(), 2);
        Transform icon = player.GetComponentInChildren<MonsterStatusBar>().transform.Find("Icon");
        Assert.Equal("DecelerationIcon", icon.GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotEqual(Quaternion.identity, icon.localRotation);
        Assert.Contains("image BuffDeceleration:", Screen());

        // A bot's idle goals (random points on the field, as spawn points are) keep clear of the water.
        var idle = Get<SporeAI.Handler>("Bot1").IdleBehaviourHandler;
        // _goal is private, so it is read by reflection after each of 300 ResetGoal calls. Every
        // goal must have z below 36 - 2 - 1.5 = 32.5.
        var goal = idle.GetType().GetField("_goal", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        for (int i = 0; i < 300; i++)
        {
            idle.ResetGoal();
            Assert.True(((Vector3)goal.GetValue(idle)).z < InWater.z - 2f - 1.5f);
        }

        // The player dies in the water last. The screen then still lists the crab trap with its
        // position.
        Put(InWater);
        Assert.True(player.GetHealth() <= 0);
        Assert.Contains("text DeathText: Water has killed you!", Screen());
        Assert.Contains("trap GiantCrab at", Screen());
        NoErrors();
    }

    [Fact]
    public void EndScreenOffersDoubleDnaThenNewGameThenMenu()
    {
        Round("Classic");
        // DNA is saved before the round. Eating one food pays 10 into the round total, so the HUD
        // shows the saved amount plus 10.
        int dna = Prefs("Data_DNA");
        GameObject food = Host.Find("Food(Clone)");
        Put(food.transform.position);
        Assert.False(food.activeSelf);
        Assert.Equal(10, Prefs("Data_GotDNAperRound"));
        Assert.Contains("text DNACount: " + (dna + 10), Screen());

        // After 45 frames on the death screen, the Double DNA offer shows 3 seconds left. Taking
        // it pays the round's 10 again, so the saved DNA ends 20 above where it started.
        Put(InWater);
        Run("frames 45");
        string screen = Screen();
        Assert.Contains("text DeathText: Water has killed you!", screen);
        Assert.Contains("text AdsDoubleDNAText: 3 sec left", screen);
        Run("tap AdsDoubleDNA");
        Assert.Equal(dna + 20, Prefs("Data_DNA"));
        Assert.Contains("text GotDNACount: +10", Screen());
        Assert.False(Shown("AdsDoubleDNA"));

        // A new game hides the end screen and resets the player to 100 health at the origin.
        Run("tap ButNewGame", "frames 2");
        Assert.False(Shown("EndGame"));
        Assert.Equal(100f, player.GetHealth());
        Assert.Equal(Vector3.zero, player.transform.position);

        // Second round: eat, die, then let 160 frames pass without tapping, so the offer times
        // out.
        Put(Host.Find("Food(Clone)").transform.position);
        Put(InWater);
        Assert.True(Shown("AdsDoubleDNA"));
        Run("frames 160");
        Assert.False(Shown("AdsDoubleDNA"));
        // The offer is gone with its button: the round's DNA is not paid again.
        dna = Prefs("Data_DNA");
        Run("tap AdsDoubleDNA");
        Assert.Equal(dna, Prefs("Data_DNA"));

        Run("tap ButBackToMenu", "frames 2");
        Assert.Contains("text ButPlay: PLAY", Screen());
        NoErrors();
    }

    // Which offer a death brings: Recover while Survive has more than a second left, Double DNA in
    // Classic, Save DNA in Scavenger's last 10 seconds; earlier in Scavenger the recovery screen.
    [Theory]
    [InlineData("Classic", 10f, "AdsDoubleDNA")]
    [InlineData("Survive", 10f, "AdsRecover")]
    [InlineData("Survive", 59.1f, null)]
    [InlineData("Scavenger", 50.2f, "AdsSaveDNA")]
    [InlineData("Scavenger", 49.5f, "RecoverScavenger")]
    public void DeathOpensTheScreenAndOfferOfTheModeAndTimeLeft(string mode, float sessionTime, string shown)
    {
        // Dies at the row's elapsed time, then expects exactly the named offer out of the four,
        // plus EndGame in every case except Scavenger's recovery screen. The rows put the
        // Scavenger boundary at 50 s elapsed: 50.2 gets Save DNA and 49.5 gets the recovery
        // screen. Survive at 59.1 has 0.9 s left, under a second, so no offer shows.
        Round(mode);
        DieAt(sessionTime);
        foreach (string name in new[] { "AdsRecover", "AdsDoubleDNA", "AdsSaveDNA", "RecoverScavenger" })
        {
            Assert.Equal(name == shown, Shown(name));
        }
        Assert.Equal(shown != "RecoverScavenger", Shown("EndGame"));
        NoErrors();
    }

    [Fact]
    public void ScavengerRecoveryBringsThePlayerBackAfterTenSeconds()
    {
        Round("Scavenger");
        // After 290 frames the player is still down. After 300 frames the player is back at 100
        // health and the status is Game again.
        DieAt(5f);
        Assert.Contains("text RecoverText: You will be back in 10 sec", Screen());
        Run("frames 290");
        Assert.True(player.GetHealth() <= 0);
        Run("frames 10");
        Assert.False(Shown("RecoverScavenger"));
        Assert.Equal(100f, player.GetHealth());
        Assert.Equal(GameManager.eGameStatus.Game, GameManager.Link.GetGameStatus());
        NoErrors();
    }

    [Fact]
    public void RecoverOfferBringsThePlayerBackAndTheRoundGoesOn()
    {
        Round("Survive");
        // The player dies with 50 s left. After recovering and 30 more frames the timer shows 49,
        // so the round continues from where the death stopped it.
        DieAt(10f);
        Run("tap AdsRecover", "frames 30");
        Assert.False(Shown("EndGame"));
        Assert.Equal(100f, player.GetHealth());
        Assert.Contains("text TimerText: 49", Screen());
        NoErrors();
    }

    // Surviving the whole round pays the round's DNA twice; the timer turns red under 5.
    [Fact]
    public void SurviveIsWonWhenTheTimeRunsOutAndTheTimerTurnsRedUnderFive()
    {
        Round("Survive");
        int dna = Prefs("Data_DNA");
        // The round's DNA is forced to 30, so a win should pay 60. At 55.5 s elapsed the timer
        // shows 5 in black, and 30 frames later it shows 4 in red.
        PlayerPrefs.SetInt("Data_GotDNAperRound", 30);
        GameManager.Link.SessionTime = 55.5f;
        Run("frames 1");
        Text timer = Get<Text>("TimerText");
        Assert.Equal("5", timer.text);
        Assert.Equal(new Color(0, 0, 0, 1), timer.color);
        Run("frames 30");
        Assert.Contains("text TimerText: 4 (colour 0.81 0 0)", Screen());

        // 120 more frames pass the 60-second mark. The win screen offers no ads, and the saved DNA
        // rises by exactly 60.
        Run("frames 120");
        string screen = Screen();
        Assert.Contains("text DeathText: You survived! You get 60 DNA", screen);
        Assert.Contains("text GotDNACount: +60", screen);
        Assert.DoesNotContain("image Ads", screen);
        Assert.Equal(dna + 60, Prefs("Data_DNA"));
        NoErrors();
    }

    // Save DNA keeps a Scavenger round's DNA; food pays twice under the Double DNA ability.
    [Fact]
    public void SaveDnaKeepsTheScavengerRoundAndDoubleDnaDoublesFood()
    {
        Round("Scavenger");
        // Selecting Double_DNA through PlayerPrefs before tapping the ability makes the next food
        // pay 20 instead of 10. Scavenger's HUD shows that count against 100.
        PlayerPrefs.SetInt("AbilitySelected", (int)Abilities.eType.Double_DNA);
        Run("tap AbilityBack");
        Put(Host.Find("Food(Clone)").transform.position);
        Assert.Equal(20, Prefs("Data_GotDNAperRound"));
        Assert.Contains("text DNACount: 20/100", Screen());

        int dna = Prefs("Data_DNA");
        // Dying at 55 s, inside the last 10 seconds, brings up the Save DNA offer, and taking it
        // banks the round's 20.
        DieAt(55f);
        Run("tap AdsSaveDNA");
        Assert.Equal(dna + 20, Prefs("Data_DNA"));
        Assert.False(Shown("AdsSaveDNA"));
        NoErrors();
    }

    // Every new game places the traps apart from each other, from the water and from the player.
    [Fact]
    public void TrapsArePlacedApart()
    {
        Round("Survive");
        // Runs five rounds in a row, each ended in the water and restarted with ButNewGame, so
        // every pass checks a fresh placement.
        for (int round = 0; round < 5; round++)
        {
            List<Transform> traps = Traps();
            Assert.Equal(7, traps.Count);
            for (int i = 0; i < traps.Count; i++)
            {
                // Each of the 7 traps must be at least 10 units from the player and below the
                // water's z by 2 plus its own capsule radius. It must also be farther from every
                // other trap than their two radii added together.
                float r = traps[i].GetComponent<CapsuleCollider>().radius;
                Vector3 at = traps[i].position;
                Assert.True(Vector3.Distance(at, player.transform.position) >= 10f, traps[i].name);
                Assert.True(at.z < InWater.z - 2f - r, traps[i].name);
                for (int j = i + 1; j < traps.Count; j++)
                {
                    float apart = r + traps[j].GetComponent<CapsuleCollider>().radius;
                    Assert.True(Vector3.Distance(at, traps[j].position) > apart, traps[i].name + " " + traps[j].name);
                }
            }
            Put(InWater);
            Run("tap ButNewGame", "frames 2");
        }
        NoErrors();
    }
}
