/*
 * xUnit builds a new instance for every test, so the constructor points the static Engine.Out at
 * this instance's writer and starts the game anew. Tests then check objects looked up by name or
 * the text of the trace. Because Engine.Out and the registered scenes are static, the assembly
 * attribute below keeps tests from running in parallel. Lines played before a test clears the
 * trace's builder no longer count.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example as its user does and plays its scenes with typed input.
public class GameTests
{
    private readonly StringWriter trace = new();

    public GameTests()
    {
        Engine.Out = trace;
        Game.Start();
    }

    static void Play(params string[] lines) => Array.ForEach(lines, Game.Play);
    /// <summary>
    /// Find skips inactive objects, so a hidden name throws NullReferenceException here rather than
    /// returning null.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Vector3 Position(string name) => GameObject.Find(name).transform.position;
    /// <summary>
    /// Heading of forward in degrees from +z toward +x: a forward of (1, 0, 1) gives 45.
    /// </summary>
    static float Yaw(string name) => (float)(Math.Atan2(GameObject.Find(name).transform.forward.x, GameObject.Find(name).transform.forward.z) * 180 / Math.PI);
    bool Shows(string text) => trace.ToString().Contains(text);
    /// <summary>
    /// The text is escaped so it matches literally, parentheses included.
    /// </summary>
    int Count(string text) => Regex.Matches(trace.ToString(), Regex.Escape(text)).Count;

    // The player faces the boss; four spells of 100 take its 400 health.
    static void KillBoss() => Play("click EscenaJuego", "10 W", "Mouse1", "25", "Mouse1", "25", "Mouse1", "25", "Mouse1", "150");

    [Fact]
    public void WalkTurnsTowardTheInputAndMovesWithFootsteps()
    {
        Play("click EscenaJuego", "3 W");
        // Three W frames turn the player only to 21.6° of the 45° it holds after ten, so the turn
        // is gradual.
        Assert.Equal(21.6f, Yaw("Player"), 2);
        Play("7 W");
        Assert.Equal(45f, Yaw("Player"), 2);
        Assert.InRange(Position("Player").magnitude, 0.8f, 1f);
        Assert.Equal(1, Get<Animator>("Player").GetFloat("Speed"));
        Assert.True(Get<AudioSource>("Player").enabled);
        // An empty line is one frame with no keys held, which stops the walk and its footsteps.
        Play("");
        Assert.Equal(0, Get<Animator>("Player").GetFloat("Speed"));
        Assert.False(Get<AudioSource>("Player").enabled);
    }

    [Fact]
    public void DashTakesOneLongStepThenWaits()
    {
        Play("click EscenaJuego", "10 W");
        // Each pair is what plays before a dash and the step the dash frame must make. A fresh
        // dash moves 0.5. One right after moves only 0.1, a fifth, as moveSpeed 5 is a fifth of
        // dashSpeed 25. After 25 more frames the dash moves 0.5 again.
        foreach (var (lines, step) in new[] { ("W", 0.5f), ("W", 0.1f), ("25 W", 0.5f) })
        {
            Play(lines);
            var before = Position("Player");
            Play("W Space");
            Assert.Equal(step, Vector3.Distance(before, Position("Player")), 3);
        }
    }

    [Fact]
    public void BarsStartFull()
    {
        Play("click EscenaJuego", "");
        var health = Get<HealthBar>("HealthBar").slider;
        var mana = Get<ManaBar>("ManaBar").slider;
        Assert.Equal((100f, 100f, 100f, 100f), (health.maxValue, health.value, mana.maxValue, mana.value));
    }

    [Fact]
    public void ClickAttacksWithItsSound()
    {
        Play("click EscenaJuego", "Mouse0");
        Assert.True(Shows("Player: plays Swing") && Shows("Player: trigger Attack"));
        Assert.Equal(0.5f, Get<Animator>("Player").GetFloat("AttackType"));
    }

    [Fact]
    public void AttacksCycleTheirTypeAndWaitForTheRate()
    {
        Play("click EscenaJuego", "Mouse0", "Mouse0");
        // The second click, one frame later, makes no new trigger because the attack rate has not
        // passed.
        Assert.Equal(1, Count("Player: trigger Attack"));
        Play("25", "Mouse0");
        // AttackType steps 0.5, 1, 0 over three attacks.
        Assert.Equal(1f, Get<Animator>("Player").GetFloat("AttackType"));
        Play("25", "Mouse0");
        Assert.Equal(0f, Get<Animator>("Player").GetFloat("AttackType"));
    }

    [Fact]
    public void SwordTouchingAnEnemyHurtsIt()
    {
        Play("click EscenaJuego", "60 W", "300");
        // One touch of the 50-damage sword takes the boss from 400 to 350.
        Assert.Equal(350, Get<EnemyBoss>("Boss").health);
        Assert.True(Shows("Boss: trigger Hit"));
    }

    [Fact]
    public void SpellCostsManaAndHurtsTheEnemyItReaches()
    {
        Play("click EscenaJuego", "10 W", "Mouse1");
        Assert.True(Shows("Player: trigger Hability") && Shows("Spell(Clone): instantiated"));
        // A spell costs 25 of the 100 mana, on the script and the bar alike.
        Assert.Equal(75, Get<HabilityAttackScript>("Player").currentMana);
        Assert.Equal(75, Get<ManaBar>("ManaBar").slider.value);
        var boss = Position("Boss");
        Play("170");
        // The spell's 100 damage takes the boss from 400 to 300 before the spell copy is
        // destroyed.
        Assert.Equal(300, Get<EnemyBoss>("Boss").health);
        Assert.True(Shows("Spell(Clone): destroyed"));
        Assert.True(Position("Boss").magnitude < boss.magnitude - 1);
    }

    [Fact]
    public void NoSpellUnder25Mana()
    {
        KillBoss();
        Play("Mouse1");
        // Four spells of 25 leave no mana, so the fifth click adds no trigger.
        Assert.Equal(4, Count("Player: trigger Hability"));
        Assert.Equal(0, Get<HabilityAttackScript>("Player").currentMana);
    }

    [Fact]
    public void ScrollShowsTheNextAndThePreviousWeapon()
    {
        Play("click EscenaJuego", "ScrollDown");
        Assert.True(Shows("Axe: activated") && Shows("Sword: deactivated"));
        Play("ScrollUp");
        Assert.True(Shows("Sword: activated") && Shows("Axe: deactivated"));
    }

    [Fact]
    public void WeaponsWrapBothWays()
    {
        Play("click EscenaJuego", "ScrollUp");
        // ScrollUp from the first weapon wraps to the last, the axe.
        Assert.NotNull(GameObject.Find("Axe"));
        Play("ScrollDown");
        Assert.NotNull(GameObject.Find("Sword"));
        Assert.Null(GameObject.Find("Axe"));
    }

    [Fact]
    public void SoldierPatrolsToEachWaypointAndBack()
    {
        // From x = 24 the soldier reaches the waypoint at 20 within 60 frames. It then crosses the
        // 8 units to 28 and back in about 116 frames each way.
        Play("click EscenaJuego", "60");
        Assert.InRange(Position("Soldier").x, 20, 21);
        Play("116");
        Assert.InRange(Position("Soldier").x, 27, 28);
        Play("117");
        Assert.InRange(Position("Soldier").x, 20, 21);
    }

    [Fact]
    public void EnemyWithoutWaypointsStands()
    {
        Play("click EscenaJuego");
        var boss = Position("Boss");
        Play("100");
        // Vector3 == allows only 1e-5 of difference, so the boss has not moved.
        Assert.Equal(boss, Position("Boss"));
    }

    [Fact]
    public void EnemyThatSeesThePlayerPursuesAndAttacksAtItsRate()
    {
        Play("click EscenaJuego", "30 W");
        // After 30 W frames the boss's animator has logged no Speed change yet.
        Assert.False(Shows("Boss: Speed"));
        Play("30 W", "400");
        var toPlayer = Position("Player") - Position("Boss");
        // Pursuit ends just inside pursuitDistance 1.5, with the boss facing the player.
        Assert.InRange(toPlayer.magnitude, 1.4f, 1.5f);
        Assert.Equal(toPlayer.normalized, GameObject.Find("Boss").transform.forward);
        Assert.True(Shows("BossSword: SphereCollider enabled"));
        trace.GetStringBuilder().Clear();
        Play("100");
        Assert.Equal(4, Count("Boss: trigger Attack"));
    }

    [Fact]
    public void BossSwordHitTakesItsDamageOffThePlayerAndTheBar()
    {
        Play("click EscenaJuego", "60 W");
        trace.GetStringBuilder().Clear();
        // Waits at most 400 frames for the boss to start an attack, then three more frames for the
        // blow, which takes health from 100 to 80.
        for (var i = 0; i < 400 && !Shows("Boss: trigger Attack"); i++)
        {
            Play("");
        }
        Play("3");
        Assert.True(Shows("Player: trigger Hit"));
        Assert.Equal(80, Get<PlayerController>("Player").health);
        Assert.Equal(80, Get<HealthBar>("HealthBar").slider.value);
    }

    [Fact]
    public void PlayerDiesAtZeroHealthAndTheLossShows()
    {
        Play("click EscenaJuego", "60 W", "300");
        var player = Get<PlayerController>("Player");
        // Repeats moves and waits at most 20 times, stopping once health is gone.
        for (var i = 0; i < 20 && player.health > 0; i++)
        {
            Play("15 D", "15 W", "30");
        }
        Assert.True(Get<Animator>("Player").GetBool("IsDead?"));
        Assert.NotNull(GameObject.Find("LossText"));
        var at = Position("Player");
        Play("20 W", "Mouse0");
        // A dead player stays put under W, and its combat is disabled.
        Assert.Equal(at, Position("Player"));
        Assert.False(Get<PlayerCombat>("Player").enabled);
    }

    [Fact]
    public void EnemyDiesAtZeroHealthAndStops()
    {
        KillBoss();
        var boss = Get<EnemyBoss>("Boss");
        Assert.True(Get<Animator>("Boss").GetBool("IsDead?"));
        // BossSword stays active, so Find succeeds; only its sword script is gone.
        Assert.Null(Get<EnemySwordScript>("BossSword"));
        Assert.True(boss.IsDead());
        var at = Position("Boss");
        Play("50");
        Assert.Equal(at, Position("Boss"));
    }

    [Fact]
    public void DoorOpensOnceTheBossIsDeadAndDoorATriggers()
    {
        Play("click EscenaJuego");
        Assert.True(Get<Collider>("Door").enabled);
        Play("60 A");
        Assert.True(Shows("DoorA: trigger DoorATrigger"));
        // Juego has no MainMenu to click, so Start goes back to the main menu before KillBoss.
        Game.Start();
        KillBoss();
        Assert.False(Get<Collider>("Door").enabled);
    }

    [Fact]
    public void WinZoneShowsTheWinOnceTheBossIsDead()
    {
        KillBoss();
        Play("350 W");
        Assert.NotNull(GameObject.Find("WinText"));
    }

    [Fact]
    public void WinZoneDoesNothingWhileTheBossLives()
    {
        Play("click EscenaJuego", "350 W");
        // The player stands inside the zone's radius of 2, yet with the boss alive no win text is
        // shown.
        Assert.True(Vector3.Distance(Position("Player"), Position("WinZone")) < 2);
        Assert.Null(GameObject.Find("WinText"));
    }

    [Fact]
    public void CameraFollowsSmoothlyKeepingItsOffset()
    {
        var offset = new Vector3(0, 10, -10);
        Play("click EscenaJuego", "60 A");
        // After 60 A frames the camera lags more than 0.5 behind; 100 idle frames later it has
        // settled within 0.01 of the offset.
        Assert.True(Vector3.Distance(Position("Camera"), Position("Player") + offset) > 0.5f);
        Play("100");
        Assert.True(Vector3.Distance(Position("Camera"), Position("Player") + offset) < 0.01f);
    }

    [Fact]
    public void EscapeShowsAndHidesThePauseMenu()
    {
        Play("click EscenaJuego", "Escape");
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Play("Escape");
        Assert.Null(GameObject.Find("PauseMenu"));
    }

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        foreach (var (button, scene) in new[] { ("EscenaOpciones", "Options"), ("EscenaMenu", "Main Menu"), ("EscenaTutorial", "How To Play"), ("EscenaCreditos", "Credits"), ("EscenaJuego", "Juego") })
        {
            Play("click " + button);
            // The load is the last thing the click's frame traces.
            Assert.EndsWith("Scene: loaded " + scene, trace.ToString().Trim());
        }
    }

    [Fact]
    public void SalirQuits()
    {
        Play("click Salir");
        Assert.True(Engine.quitting);
        Assert.True(Shows("Log: Se Salio del juego."));
    }

    [Fact]
    public void UnknownSceneLogsAnErrorAndNothingChanges()
    {
        SceneManager.LoadScene("Nivel 2");
        Play("");
        // An unregistered name logs an error at the next frame, and the menu scene's Music stays.
        Assert.True(Shows("Error: Scene 'Nivel 2'"));
        Assert.NotNull(GameObject.Find("Music"));
    }

    [Fact]
    public void VolumeSliderSetsTheMixer()
    {
        Play("click EscenaOpciones", "volume -20");
        Assert.True(Get<VolumeSlider>("VolumeSlider").audioMixer.GetFloat("Volume", out var volume));
        Assert.Equal(-20, volume);
    }

    [Fact]
    public void IntroPlaysOnceAndTheLoopIsScheduledAtItsEnd()
    {
        Play("10");
        // The number before the intro line is the time it played; the loop must be scheduled 8
        // later, the intro's length.
        var start = float.Parse(Regex.Match(trace.ToString(), @"([\d.]+) Music: plays Intro").Groups[1].Value);
        Assert.Equal(1, Count("plays Intro"));
        Assert.True(Shows($"Music: schedules Loop at {start + 8:0.00}"));
    }

    [Fact]
    public void OptionsStartWithBrightness85()
    {
        Play("click EscenaOpciones", "");
        Assert.Equal(85, Get<SettingsDictionary>("Settings").settings["Brigthness"]);
    }
}
