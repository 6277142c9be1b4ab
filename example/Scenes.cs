// The host's part: the two scenes built in code, as Unity would load them from their scene files.
// Art is a placeholder Sprite named after its part; clips are named AudioClips with a length.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const int Ground = 9, Ladder = 8, BarrierSlot = 11, Instrument = 12, Supply = 13, Barrier = 14, Zombie = 15;

    public static void Register()
    {
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("GameScene", GameScene);
    }

    // Sets serialized fields, as a scene file does.
    public static T Set<T>(T component, params (string field, object value)[] fields) where T : Component
    {
        foreach (var (field, value) in fields)
            component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }

    public static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, int layer = 0, string tag = "Untagged")
    {
        var made = new GameObject(name) { layer = layer, tag = tag };
        if (parent != null) made.transform.SetParent(parent.transform);
        made.transform.position = new Vector3(x, y);
        return made;
    }

    public static BoxCollider2D Box(GameObject owner, float width, float height, bool trigger)
    {
        var box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    static Sprite[] Art(string name, int count) => Enumerable.Range(0, count).Select(i => Art(name + i)).ToArray();

    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static SpriteRenderer Look(GameObject owner, string sprite)
    {
        var look = owner.AddComponent<SpriteRenderer>();
        look.sprite = Art(sprite);
        return look;
    }

    static GameObject Text(string name, string text, GameObject parent = null, bool active = true)
    {
        var made = Make(name, parent: parent);
        made.AddComponent<TextMeshProUGUI>().text = text;
        made.SetActive(active);
        return made;
    }

    static AudioSource Music(string name)
    {
        var music = Make(name).AddComponent<AudioSource>();
        music.clip = Clip(name, 120);
        music.loop = true;
        music.Play();
        return music;
    }

    static void Camera()
    {
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
    }

    static void MainMenu()
    {
        Camera();
        var blackScreen = Make("BlackScreen").AddComponent<Image>();
        blackScreen.color = new Color(0, 0, 0);
        var logo = Make("Logo");
        logo.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        Make("LogoImage", parent: logo).AddComponent<Image>().color = new Color(1, 1, 1, 0);
        Text("LogoText", "LOGO", logo).GetComponent<TextMeshProUGUI>().color = new Color(1, 1, 1, 0);
        var logoFade = Set(logo.AddComponent<LogoFade>(), ("fadeTime", 1f), ("holdTime", 1f), ("blackScreen", blackScreen));
        var mainPanel = Text("MainPanel", "PRESS ENTER TO START", active: false);
        var credits = Text("Credits", "CREDITS", active: false);
        var music = Music("MenuMusic");
        var menu = Make("MenuManager");
        menu.AddComponent<AudioSource>().clip = Clip("startSound", 1);
        Set(menu.AddComponent<MenuManager>(), ("logoPanel", logoFade), ("mainPanel", mainPanel), ("bgMusic", music.gameObject), ("credits", credits));
    }

    // Left to right on a ground whose top is y -3: hot springs, player, ladder, the four instruments
    // and the supply, the barrier slot, then the spawner; the zombies walk left to the goal.
    static void GameScene()
    {
        Camera();
        var cursor = Make("Cursor");
        Look(cursor, "cursor");
        cursor.AddComponent<LineRenderer>().enabled = false;
        cursor.AddComponent<MouseBehaviour>();
        var ground = Make("Ground", 0, -4, layer: Ground);
        Look(ground, "ground");
        Box(ground, 40, 2, false);
        var ladder = Make("Ladder", -4.5f, 0, layer: Ladder);
        Look(ladder, "ladder");
        Box(ladder, 1, 6, true);
        var springs = Make("HotSprings", -8, -2.5f);
        Look(springs, "hotSprings");
        Set(springs.AddComponent<AnimateHS>(), ("hs", Art("hotSprings", 4)), ("animSpeed", 0.25f));

        var help = Text("HelpText", "");
        var helpPopup = help.AddComponent<HelpPopup>();
        Set(Make("UIManager").AddComponent<UIManager>(), ("helpBubble", helpPopup));
        Text("Timer", "").AddComponent<TimerCounter>();
        var pauseMenu = Make("PauseMenu");
        var panels = new[] { "PausePanel", "HelpPanel", "SettingsPanel", "QuitPanel" }.Select(name => Text(name, name.Replace("Panel", "").ToUpper(), pauseMenu, name == "PausePanel")).ToArray();
        Set(Make("PauseNavigation").AddComponent<PauseNavigation>(), ("pauseMenuPanel", pauseMenu), ("pausePanel", panels[0]), ("helpPanel", panels[1]), ("settingsPanel", panels[2]), ("quitPanel", panels[3]));
        var gameOverMenu = Text("GameOverMenu", "GAME OVER", active: false);

        var particle = Engine.Prefab(Make("DeathParticle"));
        Look(particle, "deathParticle");
        var particleMain = particle.AddComponent<ParticleSystem>().main;
        particleMain.duration = 1;
        var note = Engine.Prefab(Make("Note"));
        Look(note, "note");
        note.AddComponent<Rigidbody2D>().mass = 0.02f;
        Box(note, 0.3f, 0.3f, true);
        Set(note.AddComponent<NoteBehaviour>(), ("zombieDeathParticle", particle.GetComponent<ParticleSystem>()));

        var player = Make("Player", -6, -2, tag: "Player");
        var playerSprite = Look(player, "idle");
        Box(player, 1, 2, false);
        player.AddComponent<AudioSource>();
        var trigger = Make("Trigger", -6, -2, player);
        Box(trigger, 1, 2, true);
        var triggerCollider = trigger.AddComponent<TriggerCollider>();
        var handSlot = Make("HandSlot", -6, -2, player, tag: "HandSlot");
        var instruments = Make("Instruments");
        Set(player.AddComponent<Controller2D>(), ("collisionMask", (LayerMask)(1 << Ground)));
        Set(player.AddComponent<PlayerMovement>(), ("climbSpeed", 3f), ("triggerCollide", triggerCollider));
        Set(player.AddComponent<PlayerSound>(), ("walkAudio", Clip("walk", 0.5f)), ("jumpAudio", Clip("jump", 0.5f)), ("climbAudio", Clip("climb", 0.5f)));
        Set(player.AddComponent<PlayerAnimate>(), ("playerSprite", playerSprite), ("idle", playerSprite.sprite), ("walkingAnimation", Art("walk", 4)),
            ("walkingGunAnimation", Art("walkGun", 5)), ("walkingGunUpAnimation", Art("walkGunUp", 5)), ("walkingKnifeAnimation", Art("walkKnife", 5)),
            ("midAir", Art("midAir")), ("climbingIdle", Art("climbIdle")), ("climbingAnimation", Art("climb", 2)));
        Set(player.AddComponent<PlayerPickup>(), ("holdSlot", handSlot.transform), ("instruments", instruments.transform), ("triggerCollider", triggerCollider));
        Set(player.AddComponent<PlayerBuild>(), ("triggerCollider", triggerCollider));

        var kinds = new[] { typeof(BanjoWeapon), typeof(FluteWeapon), typeof(HarmonicaWeapon), typeof(PianoWeapon), typeof(Pickup) };
        for (int i = 0; i < kinds.Length; i++)
        {
            string name = kinds[i] == typeof(Pickup) ? "Supply" : kinds[i].Name.Replace("Weapon", "");
            var item = Make(name, -3 + 1.5f * i, -2.5f, instruments, kinds[i] == typeof(Pickup) ? Supply : Instrument);
            Look(item, name.ToLower());
            Box(item, 0.5f, 0.5f, true);
            item.AddComponent<AudioSource>();
            var pickup = Set(item.AddComponent(kinds[i]), ("spriteRenderer", Look(Make("InHand", item.transform.position.x, -2.5f, item), name.ToLower() + "InHand")));
            if (pickup is MusicalWeapon)
                Set(pickup, ("bullet", note), ("bulletSprite", Art(name.ToLower() + "Note")), ("equipAudio", Clip(name + "Equip", 0.5f)), ("shotAudio", Clip(name + "Shot", 0.3f)));
        }

        var slot = Make("BarrierSlot", 6, -2, layer: BarrierSlot);
        Box(slot, 1, 2, true);
        var barrier = Make("Barrier", 6, -2, slot, Barrier);
        var barrierSprites = Art("barrier", 4);
        Look(barrier, "barrier0");
        Box(barrier, 0.5f, 2, false);
        Set(barrier.AddComponent<BarrierBehaviour>(), ("totalHealth", 10f), ("healthSprites", barrierSprites));
        barrier.SetActive(false);
        var highlight = Make("Highlight", 6, -2, slot);
        Look(highlight, "highlight");
        highlight.SetActive(false);

        var zombie = Engine.Prefab(Make("Zombie", layer: Zombie, tag: "Zombie"));
        Box(zombie, 1, 2, false);
        zombie.AddComponent<AudioSource>();
        var zombieSprite = Look(Make("Sprite", parent: zombie), "zombie");
        Set(zombie.AddComponent<Controller2D>(), ("collisionMask", (LayerMask)(1 << Ground | 1 << Barrier)));
        zombie.AddComponent<ZombieMove>();
        zombie.AddComponent<ZombieBreak>();
        Set(zombie.AddComponent<ZombieDamage>(), ("maxHealth", 10f), ("zombieSprite", zombieSprite), ("hitSound", Clip("zombieHit", 0.5f)), ("deathSound", Clip("zombieDeath", 1)));
        var music = Music("GameMusic");
        var spawner = Make("ZombieSpawner", 9.5f, -2);
        spawner.AddComponent<AudioSource>();
        Set(spawner.AddComponent<ZombieSpawner>(), ("zombiePrefab", zombie), ("gameOverMenu", gameOverMenu), ("bgAudio", music), ("endMusic", Clip("endMusic", 60)),
            ("gracePeriod", 5f), ("initialSpawnRate", 10f), ("spawnRateIncrease", 1f), ("spawnRateCap", 4f), ("destinations", new[] { new Vector3(5, -2), new Vector3(-9, -2) }));
    }
}
