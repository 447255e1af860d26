/*
 * Each typed line goes to Play, which turns it into keys held for a number of frames, a reflected
 * call on the scene's menu, a mixer volume or a printed query, and then steps the engine. Start
 * must run first: it registers one builder per scene name and loads the main menu, and Play only
 * finds what the loaded scene's builder made. Builders make objects with Obj and Sphere and hand
 * them to components through Set, which writes fields by name, so a field renamed in a script
 * fails in Set when its scene is built.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the host's part for the game: builds its scenes in code, runs frames on typed input and prints what they did.
public static class Game
{
    /// <summary>
    /// The loop stops at end of input or as soon as a frame has set Engine.quitting, as the quit
    /// button does.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            Play(line);
        }
    }

    public static void Start()
    {
        Engine.quitting = false;
        SceneManager.Register("Main Menu", MainMenuScene);
        SceneManager.Register("Options", Options);
        SceneManager.Register("How To Play", () => Menu());
        SceneManager.Register("Credits", () => Menu());
        SceneManager.Register("Juego", Juego);
        SceneManager.LoadScene("Main Menu");
        Engine.Step();
    }

    // One line: N frames holding the keys it names, a click on a menu button, the volume slider, or a look.
    public static void Play(string line)
    {
        // RemoveEmptyEntries drops repeated spaces. Example: "10 W Space" gives first "10", frames
        // 10 and numbered true; an empty line gives no words, with first "" and argument "", so it
        // runs one frame with nothing held.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var first = words.FirstOrDefault() ?? "";
        var argument = words.ElementAtOrDefault(1) ?? "";
        var numbered = int.TryParse(first, out var frames);
        if (first == "where")
        {
            var found = GameObject.Find(argument);
            var entity = found?.GetComponent<Entity>();
            Engine.Out.WriteLine(found == null ? $"No {argument} here." : $"{argument} at {found.transform.position}" + (entity == null ? "" : $", health {entity.health}"));
            return;
        }
        if (first == "click")
        {
            var menu = Find<MainMenu>();
            // The argument names a public method of MainMenu, such as EscenaJuego. A wrong name,
            // or a scene without a menu, prints a message and runs no frame; a found button falls
            // through to one frame with nothing held.
            var button = typeof(MainMenu).GetMethod(argument);
            if (menu == null || button == null)
            {
                Engine.Out.WriteLine($"No button {argument} here.");
                return;
            }
            button.Invoke(menu, null);
        }
        if (first == "volume")
        {
            Find<VolumeSlider>()?.SetVolume(float.Parse(argument));
        }
        // Click and volume words are never held as keys; otherwise a leading count is skipped, so
        // "3 W" holds only W.
        Input.Hold(first == "click" || first == "volume" ? new string[0] : words.Skip(numbered ? 1 : 0));
        // A count of zero or less runs no frame, and the count stops early once a frame sets
        // Engine.quitting.
        for (var i = 0; i < (numbered ? frames : 1) && !Engine.quitting; i++)
        {
            Engine.Step();
        }
    }

    static T Find<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    // Sets the fields as a scene file does, private ones and those of base classes too: name, value, name, value...
    static T Set<T>(T target, params object[] fields)
    {
        for (var i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            // GetField with these flags does not return private fields declared on a base class,
            // so the walk climbs one type at a time. The most derived declaration of a name wins,
            // and a name that no class declares walks past object to a null type and throws.
            for (var type = target.GetType(); field == null; type = type.BaseType)
            {
                field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            field.SetValue(target, fields[i + 1]);
        }
        return target;
    }

    static GameObject Obj(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
    {
        var created = new GameObject(name) { tag = tag };
        created.transform.parent = parent?.transform;
        // Set after the parent, so the position is an offset from it, turned by its rotation; with
        // no parent it is the world position.
        created.transform.localPosition = position;
        return created;
    }

    static SphereCollider Sphere(GameObject owner, float radius, bool trigger)
    {
        var collider = owner.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return collider;
    }

    static T Bar<T>(string name) where T : Component, new()
    {
        var bar = new GameObject(name);
        return Set(bar.AddComponent<T>(), "slider", bar.AddComponent<Slider>());
    }

    /// <summary>
    /// Scales (d, 0, d) by 0.7071, giving a length of d × 0.7071 × √2 ≈ d along the x = z diagonal:
    /// Ahead(25) ≈ (17.68, 0, 17.68).
    /// </summary>
    static Vector3 Ahead(float distance) => new Vector3(distance, 0, distance) * 0.7071f;

    static MainMenu Menu() => new GameObject("Menu").AddComponent<MainMenu>();

    static void MainMenuScene()
    {
        Menu();
        var music = new GameObject("Music");
        var source = music.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = "Loop", length = 32 };
        Set(music.AddComponent<MusicLoop>(), "musicSource", source, "musicStart", new AudioClip { name = "Intro", length = 8 });
    }

    static void Options()
    {
        Menu();
        Set(new GameObject("VolumeSlider").AddComponent<VolumeSlider>(), "audioMixer", new AudioMixer { name = "Mixer" });
        new GameObject("BrightnessSlider").AddComponent<BrightnessSlider>();
        new GameObject("Settings").AddComponent<SettingsDictionary>();
    }

    // An enemy with its sword and eye as children; its eye looks for the player's layer (3).
    static T Enemy<T>(string name, Vector3 position, GameObject player) where T : EnemyController, new()
    {
        var enemy = Obj(name, position, tag: "Enemy");
        Sphere(enemy, 0.5f, false);
        var sword = Obj(name + "Sword", new Vector3(0, 0, 1), enemy, "Sword");
        Sphere(sword, 0.5f, true).enabled = false;
        // (1 << 3) is the mask 8, with bit 3 alone; pursuitDistance 1.5 is about where a pursuing
        // enemy stops, as a test measures.
        return Set(enemy.AddComponent<T>(), "currentState", EnemyStates.Patrol, "player", player.transform, "speed", 3f,
            "pursuitDistance", 1.5f, "enemyAnim", enemy.AddComponent<Animator>(), "m_layerToCollide", (LayerMask)(1 << 3),
            "sword", Set(sword.AddComponent<EnemySwordScript>(), "swordDamage", 10f),
            "m_eyeView", Obj(name + "Eye", new Vector3(0, 0, 0.5f), enemy).transform);
    }

    // The player starts at the origin; W walks toward the boss and the door, A toward DoorA, D toward the soldier.
    static void Juego()
    {
        var player = Obj("Player", Vector3.zero, tag: "Player");
        player.layer = 3;
        Sphere(player, 0.5f, false);
        var animator = player.AddComponent<Animator>();
        var sword = Obj("Sword", new Vector3(0.3f, 0, 0.9f), player, "Sword");
        var axe = Obj("Axe", new Vector3(0.3f, 0, 0.9f), player, "Sword");
        Sphere(sword, 0.5f, true);
        Sphere(axe, 0.5f, true);
        axe.SetActive(false);
        var swordScript = Set(sword.AddComponent<SwordScript>(), "swordDamage", 50f);
        Set(axe.AddComponent<SwordScript>(), "swordDamage", 80f);
        var firePoint = Obj("FirePoint", new Vector3(0, 0, 1), player);
        firePoint.transform.localRotation = Quaternion.Euler(90, 0, 0);
        var spell = new GameObject("Spell");
        // Taken straight back out of Engine.Objects, which its constructor joined, so the spell is
        // only a prefab and just its Instantiate copies join the scene.
        Engine.Objects.Remove(spell);
        spell.AddComponent<Rigidbody>();
        Sphere(spell, 0.25f, true);
        Set(spell.AddComponent<SpellHability>(), "spellDamage", 100f);
        // Added before the attack source, so GetComponent<AudioSource> on the player, which gives
        // the first match, returns these footsteps; they stay disabled until walking turns them
        // on, as a test checks.
        var steps = player.AddComponent<AudioSource>();
        steps.enabled = false;
        var combat = Set(player.AddComponent<PlayerCombat>(), "animator", animator, "sword", swordScript);
        var controller = player.AddComponent<PlayerController>();
        Set(controller, "health", 100f, "animator", animator, "moveSpeed", 5f, "_rb", player.AddComponent<Rigidbody>(), "dashSpeed", 25f,
            "healthBar", Bar<HealthBar>("HealthBar"), "m_playerController", controller, "m_playerCombat", combat,
            "m_playerAudioController", Set(player.AddComponent<PlayerAudioController>(), "m_audioSource", steps, "m_playerController", controller,
                "m_playerCombat", combat, "m_attackSound", new AudioClip { name = "Swing" }, "m_attackAudioSource", player.AddComponent<AudioSource>()));
        Set(player.AddComponent<HabilityAttackScript>(), "maxMana", 100f, "currentMana", 100f, "animator", animator, "spellPrefab", spell,
            "firePoint", firePoint.transform, "spellSpeed", 10f, "manaBar", Bar<ManaBar>("ManaBar"));
        Set(player.AddComponent<WeaponManager>(), "weapons", new[] { sword, axe });
        // The start (0, 10, -10), taken from the player's origin, is the offset a test expects the
        // camera to keep while following.
        Set(Obj("Camera", new Vector3(0, 10, -10)).AddComponent<CameraFollow>(), "target", player.transform, "smoothTime", 0.3f);

        var boss = Enemy<EnemyBoss>("Boss", Ahead(25), player);
        boss.transform.LookAt(Vector3.zero);
        var soldier = Enemy<EnemySoldier>("Soldier", new Vector3(24, 0, -25), player);
        soldier.listWaypoints.Add(Obj("Waypoint1", new Vector3(20, 0, -25)).transform);
        soldier.listWaypoints.Add(Obj("Waypoint2", new Vector3(28, 0, -25)).transform);

        // The door sits on the boss's diagonal, 5 past the boss; the win zone lies 5 past the
        // door.
        var door = Obj("Door", Ahead(30));
        Sphere(door, 1.5f, false);
        Set(door.AddComponent<DoorScript>(), "boss", boss);
        var doorA = Obj("DoorA", new Vector3(-3.5f, 0, 3.5f));
        Sphere(doorA, 1, true);
        doorA.AddComponent<Animator>();
        doorA.AddComponent<DoorAOpen>();
        var win = Obj("WinText", Vector3.zero);
        var loss = Obj("LossText", Vector3.zero);
        var zone = Obj("WinZone", Ahead(35));
        Sphere(zone, 2, true);
        Set(zone.AddComponent<WinCondition>(), "textWin", win, "textLoss", loss, "enemyBoss", boss, "player", controller);
        var pause = Obj("PauseMenu", Vector3.zero);
        var manager = new GameObject("GameManager");
        manager.AddComponent<Escape>().escape = pause;
        Set(manager.AddComponent<PostProcessModifier>(), "m_profile", new VolumeProfile(), "player", controller);
        // Hidden last. GameObject.Find skips inactive objects, so these names are found only once
        // the game shows them.
        foreach (var hidden in new[] { win, loss, pause })
        {
            hidden.SetActive(false);
        }
    }
}
