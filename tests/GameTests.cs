// One test for each thing the game does, with the rules each rests on, through the example's scenes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test boots one of the example's scenes and drives it frame by frame through the helpers
/// this class inherits from Play.
/// </summary>
public class GameTests : Play
{
    [Fact]
    public void MenuIntroThenEnterLoadsTheGame()
    {
        Engine.Boot("MainMenu");
        Frames(60);
        Assert.True(Get<Image>("Logo").color.a > 0.9f);
        Press(KeyCode.Return); // before the intro has played: ignored
        Frames(200);
        Assert.True(Get<Image>("BlackScreen").color.a < 0.05f);
        Assert.True(Find("MainPanel").activeSelf);

        // Once the panel is up, Return hides it, stops the menu music and plays MenuManager's own
        // source; the black screen is over 0.4 opaque 30 frames later, and the scene is GameScene
        // 70 frames after the press.
        Press(KeyCode.Return);
        Assert.False(Find("MainPanel").activeSelf);
        Assert.False(Get<AudioSource>("MenuMusic").isPlaying);
        Assert.True(Get<AudioSource>("MenuManager").isPlaying);
        Frames(30);
        Assert.True(Get<Image>("BlackScreen").color.a > 0.4f);
        Frames(40);
        Assert.Equal("GameScene", Engine.SceneName);
    }

    [Fact]
    public void CreditsToggle()
    {
        Engine.Boot("MainMenu");
        // Each call flips Credits, so two calls leave it hidden again.
        Get<MenuManager>("MenuManager").toggleCredits();
        Assert.True(Find("Credits").activeSelf);
        Get<MenuManager>("MenuManager").toggleCredits();
        Assert.False(Find("Credits").activeSelf);
    }

    [Fact]
    public void PauseMenuPanelsQuitAndRestart()
    {
        Engine.Boot("GameScene");
        // After its first frame GameScene sits at time scale 0, so the first Escape resumes play
        // and the second pauses and shows PauseMenu.
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("PauseMenu").activeSelf);
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PauseMenu").activeSelf);

        var pause = Get<PauseNavigation>("PauseNavigation");
        // Each sub-screen replaces PausePanel, and BackToPause restores PausePanel alone, as the
        // four-way check after the quit screen shows.
        pause.DisplayHelpScreen();
        Assert.True(Find("HelpPanel").activeSelf && !Find("PausePanel").activeSelf);
        pause.BackToPause();
        pause.OpenSettings();
        Assert.True(Find("SettingsPanel").activeSelf && !Find("PausePanel").activeSelf);
        pause.BackToPause();
        pause.QuitConfirm();
        Assert.True(Find("QuitPanel").activeSelf);
        pause.BackToPause();
        Assert.Equal(new[] { true, false, false, false }, new[] { "PausePanel", "HelpPanel", "SettingsPanel", "QuitPanel" }.Select(p => Find(p).activeSelf));
        pause.QuitToMenu();
        Assert.True(Engine.QuitCalled);

        var player = Find("Player");
        // The reloaded scene yields a new Player object, which the last assert compares by
        // reference.
        pause.RestartLevel();
        Press(KeyCode.Escape); // ignored from the restart on
        Assert.Equal(0, Time.timeScale);
        Assert.NotSame(player, Find("Player"));
    }

    [Fact]
    public void WalkRunJump()
    {
        StartGame();
        float x = Player.position.x;
        Engine.Press(KeyCode.D);
        Engine.Frame();
        // The test takes frames of 1/60 s, so a walking speed of 4 per second is 4/60 a frame; the
        // first frame's step is smoothed to above zero and below three quarters of that.
        Assert.InRange(Player.position.x - x, 0.001f, 0.75f * 4 / 60); // smoothed start
        Frames(30);
        x = Player.position.x;
        Engine.Frame();
        // After 31 frames the smoothing has settled, so one frame moves 4/60 to three places;
        // holding LeftShift doubles this to 8/60.
        Assert.Equal(4f / 60, Player.position.x - x, 3);
        Engine.Press(KeyCode.LeftShift);
        Frames(30);
        x = Player.position.x;
        Engine.Frame();
        Assert.Equal(8f / 60, Player.position.x - x, 3);
        Engine.Release(KeyCode.D);

        // Space held for 12 frames lifts the player above y = 0 and off the ground; after release,
        // 60 frames bring them back to y = -2.
        Engine.Press(KeyCode.Space);
        Frames(12);
        Assert.True(Player.position.y > 0);
        Assert.False(Get<PlayerMovement>("Player").Grounded);
        Engine.Release(KeyCode.Space);
        Frames(60);
        Assert.Equal(-2, Player.position.y, 2); // the ground stops the fall
        Assert.True(Get<PlayerMovement>("Player").Grounded);
    }

    [Fact]
    public void ClimbLadder()
    {
        StartGame();
        // At x = -4.5 the player is at the ladder, as the help text shows; 30 frames of W raise y
        // to -0.5, and it stays there once W is released.
        WalkTo(-4.5f);
        Assert.Equal("W/S TO CLIMB", Text("HelpText"));
        Engine.Press(KeyCode.W);
        Frames(30);
        Engine.Release(KeyCode.W);
        Assert.Equal(-0.5f, Player.position.y, 1);
        Frames(30);
        Assert.Equal(-0.5f, Player.position.y, 1); // no gravity on the ladder
        Engine.Press(KeyCode.S);
        // S climbs down until grounded; at x = -6, off the ladder, the help text is empty.
        Until(() => Get<PlayerMovement>("Player").Grounded);
        Engine.Release(KeyCode.S);
        WalkTo(-6);
        Assert.Equal("", Text("HelpText"));
    }

    [Fact]
    public void PlayerSounds()
    {
        StartGame();
        var audio = Get<AudioSource>("Player");
        Engine.Press(KeyCode.D);
        Frames(2);
        Assert.True(audio.isPlaying);
        // Walking plays the walk clip at pitch 1 and running with LeftShift at pitch 2, and the
        // sound stops within two frames of releasing D.
        Assert.Equal(("walk", 1f), (audio.clip.name, audio.pitch));
        Engine.Release(KeyCode.D);
        Frames(2);
        Assert.False(audio.isPlaying);
        Engine.Press(KeyCode.LeftShift);
        Engine.Press(KeyCode.D);
        Frames(2);
        Assert.Equal(("walk", 2f), (audio.clip.name, audio.pitch));
        Engine.Release(KeyCode.D);
        Engine.Release(KeyCode.LeftShift);

        Engine.Press(KeyCode.Space);
        Frames(2);
        Assert.True(audio.isPlaying);
        Assert.Equal(("jump", 1f), (audio.clip.name, audio.pitch));
        Engine.Release(KeyCode.Space);
        Engine.Frame();
        Assert.False(audio.isPlaying);

        // The 60 frames let the jump land before the walk to the ladder, where climbing plays the
        // climb clip at pitch 0.3.
        Frames(60);
        WalkTo(-4.5f);
        Engine.Press(KeyCode.W);
        Frames(2);
        Assert.Equal(("climb", 0.3f), (audio.clip.name, audio.pitch));
    }

    [Fact]
    public void PlayerSprites()
    {
        StartGame();
        var look = Get<SpriteRenderer>("Player");
        Assert.Equal("idle", look.sprite.name);
        Press(KeyCode.Space);
        Frames(2);
        Assert.Equal("midAir", look.sprite.name);
        Frames(60);
        Engine.Press(KeyCode.D);
        // Over 20 walking frames every sprite shown is collected; the set must contain both walk
        // frames, and walking right sets flipX.
        var seen = new HashSet<string>();
        for (int i = 0; i < 20; i++)
        {
            Engine.Frame();
            seen.Add(look.sprite.name);
        }
        Assert.Superset(new HashSet<string> { "walk1", "walk2" }, seen);
        Assert.True(look.flipX);
        Engine.Release(KeyCode.D);
        WalkTo(-4.5f);
        Assert.Equal("climbIdle", look.sprite.name);
        Engine.Press(KeyCode.W);
        Frames(2);
        Assert.StartsWith("climb", look.sprite.name);
        Assert.NotEqual("climbIdle", look.sprite.name);
        Engine.Release(KeyCode.W);
        Engine.Press(KeyCode.S);
        Until(() => Get<PlayerMovement>("Player").Grounded);
        Engine.Release(KeyCode.S);

        WalkTo(-3);
        Press(KeyCode.E);
        // With the banjo held, aiming left and up shows walkGunUp4 unflipped and aiming right and
        // down shows walkGun4 flipped, so here flipX follows the aim.
        Aim(-8, 2);
        Frames(2);
        Assert.Equal(("walkGunUp4", false), (look.sprite.name, look.flipX));
        Aim(8, -4);
        Frames(2);
        Assert.Equal(("walkGun4", true), (look.sprite.name, look.flipX));
        // At x = -1.5, E takes the flute, which shows walkKnife4.
        WalkTo(-1.5f);
        Press(KeyCode.E);
        Frames(2);
        Assert.Equal("walkKnife4", look.sprite.name);
    }

    [Fact]
    public void TakeDropSwapCollect()
    {
        StartGame();
        var hand = Find("HandSlot").transform;
        var instruments = Find("Instruments").transform;
        WalkTo(-3);
        Assert.Equal("E TO PICKUP", Text("HelpText"));
        // E takes the banjo into HandSlot; two frames later E drops it back under Instruments, and
        // another E takes it again.
        Press(KeyCode.E);
        Assert.Equal("Banjo", hand.GetChild(0).name);
        Frames(2);
        Press(KeyCode.E);
        Assert.Equal(0, hand.childCount);
        Assert.Same(instruments, Find("Banjo").transform.parent);
        Frames(2);
        Press(KeyCode.E);
        Assert.Equal("Banjo", hand.GetChild(0).name);

        // Taking the flute sends the held banjo back under Instruments, so only one instrument is
        // held; at x = 3, E puts a Supply in the hand.
        WalkTo(-1.5f);
        Press(KeyCode.E);
        Assert.Equal("Flute", hand.GetChild(0).name);
        Assert.Same(instruments, Find("Banjo").transform.parent);
        WalkTo(3);
        Assert.Equal("E TO COLLECT", Text("HelpText"));
        Press(KeyCode.E);
        Assert.Equal("Supply", hand.GetChild(0).name);
    }

    [Fact]
    public void PlayInstruments()
    {
        StartGame();
        WalkTo(-3);
        Press(KeyCode.E);
        Aim(8, -2.1f);
        Frames(120);
        Engine.Press(KeyCode.Mouse0);
        Engine.Frame();
        // m = 20 * 0.3 = 6: from m/2 to m, plus the charge of 121 to 122 frames of 18.
        Assert.InRange(Notes("banjo").Single().GetComponent<NoteBehaviour>().Damage, 3 + 121 / 18f, 6 + 122 / 18f);
        Frames(59);
        Engine.Release(KeyCode.Mouse0);
        // The press frame and the 59 after it make 60 frames, 1 s, so notes fire at 0, 0.3, 0.6
        // and 0.9 s: four, all to the right of the player.
        Assert.Equal(4, Notes("banjo").Count); // once every 0.3 s
        Assert.True(Notes("banjo").All(n => n.transform.position.x > Player.position.x));

        WalkTo(-1.5f);
        Press(KeyCode.E);
        Frames(20);
        Press(KeyCode.Mouse0);
        // A flute note is still there 10 frames after the press but gone after 13, which fits a
        // life of 0.2 s, 12 frames.
        Assert.Single(Notes("flute"));
        Frames(10);
        Assert.Single(Notes("flute"));
        Frames(3);
        Assert.Empty(Notes("flute")); // lives 0.3 - 0.1 s

        WalkTo(0);
        Press(KeyCode.E);
        Frames(20);
        Press(KeyCode.Mouse0);
        Assert.Single(Notes("harmonica"));

        WalkTo(1.5f);
        Press(KeyCode.E);
        Frames(20);
        Press(KeyCode.Mouse0);
        // One press of the piano leaves 7 to 9 notes.
        Assert.InRange(Notes("piano").Count, 7, 9);
    }

    [Fact]
    public void NotesHitAndKillZombies()
    {
        StartGame();
        WalkTo(-3);
        Press(KeyCode.E);
        Aim(-2.7f, -4); // into the ground, which keeps the charge low
        Engine.Press(KeyCode.Mouse0);
        Until(() => All("Zombie(Clone)").Any(z => z.transform.position.x < 8));
        Assert.True(Notes("banjo").Count <= 1); // each removed on the ground
        var zombie = Find("Zombie(Clone)");
        Aim(8, -2.1f);
        // Re-aimed at the zombie, the test waits for its health to fall below 10 and then checks
        // the red tint and the hit clip.
        Until(() => zombie.GetComponent<ZombieDamage>().Health < 10);
        Assert.Equal(Color.red, zombie.GetComponentInChildren<SpriteRenderer>().color);
        Assert.Equal("zombieHit", zombie.GetComponent<AudioSource>().clip.name);
        float zombieX = zombie.transform.position.x;
        // The zombie's x is read before the kill, so the surviving notes, all left of it, show
        // that each note that reached it was removed.
        Until(() => !All("Zombie(Clone)").Any());
        Engine.Release(KeyCode.Mouse0);
        Assert.True(Notes("banjo").All(n => n.transform.position.x < zombieX)); // removed on the zombie
        // The death sound plays on ZombieSpawner's AudioSource, and the one DeathParticle is gone
        // within 61 frames.
        Assert.Equal("zombieDeath", Get<AudioSource>("ZombieSpawner").clip.name);
        Assert.Single(All("DeathParticle(Clone)"));
        Frames(61);
        Assert.Empty(All("DeathParticle(Clone)"));
    }

    [Fact]
    public void PlaceBarrier()
    {
        StartGame();
        // At x = 6 the barrier spot is highlighted and E places the barrier; moving back to x = 3
        // turns the highlight off.
        WalkTo(6);
        Assert.True(Find("Highlight").activeSelf);
        Assert.Equal("E TO PLACE", Text("HelpText"));
        Press(KeyCode.E);
        Assert.True(Find("Barrier").activeSelf);
        WalkTo(3);
        Assert.False(Find("Highlight").activeSelf);
    }

    [Fact]
    public void BarrierWearsUnderZombies()
    {
        StartGame();
        WalkTo(6);
        Press(KeyCode.E);
        var barrier = Get<BarrierBehaviour>("Barrier");
        WalkTo(-3);
        Press(KeyCode.E);
        WalkTo(3.5f);
        Aim(3.5f, -4); // into the ground, which keeps the charge low
        Engine.Press(KeyCode.Mouse0);
        // Mult reaches 1 when the first zombie pushes the barrier, and that frame is kept as
        // contact for timing the wear.
        Until(() => barrier.Mult == 1);
        int contact = Time.frameCount;
        var zombie = Find("Zombie(Clone)").GetComponent<ZombieDamage>();
        Aim(8, -2.1f);
        Until(() => zombie.Health < 10);
        Engine.Release(KeyCode.Mouse0);
        Engine.Frame();
        Assert.Equal(1, barrier.Mult); // the hit zombie left the count, and pushing counts again once

        var look = Get<SpriteRenderer>("Barrier");
        var steps = new List<(string, int)>();
        while (Find("Barrier").activeSelf && steps.Count < 3)
        {
            string before = look.sprite.name;
            Engine.Frame();
            // Each sprite change is stamped with the frames since contact, plus 5, floored to a
            // multiple of 30; a change 148 frames in gives 153 / 30 * 30 = 150.
            if (look.sprite.name != before) steps.Add((look.sprite.name, (Time.frameCount - contact + 5) / 30 * 30));
        }
        // Successive changes come 150 frames, 2.5 s at 60 frames a second, apart.
        Assert.Equal(new[] { ("barrier1", 150), ("barrier2", 300), ("barrier3", 450) }, steps); // one health a second
        Until(() => !Find("Barrier").activeSelf);
        // Once the barrier is gone, Mult is 0, and within 60 more frames the zombie has walked
        // past x = 6.5.
        Assert.Equal(0, barrier.Mult);
        Frames(60);
        Assert.True(zombie.transform.position.x < 6.5f);
    }

    [Fact]
    public void ZombieWavesAndGameOver()
    {
        StartGame();
        var spawner = Find("ZombieSpawner").transform;
        // No zombie appears in the first 290 frames, and one is a child of the spawner by frame
        // 310.
        Frames(290);
        Assert.Equal(0, spawner.childCount); // grace period
        Frames(20);
        Assert.Equal(1, spawner.childCount);
        // With the player idle, the game ends at time scale 0 once the zombie reaches about x =
        // -9; GameMusic then plays endMusic and GameOverMenu is shown.
        Until(() => Time.timeScale == 0);
        Assert.Equal(-9, spawner.GetChild(0).position.x, 0);
        var music = Get<AudioSource>("GameMusic");
        Assert.True(music.isPlaying);
        Assert.Equal("endMusic", music.clip.name);
        Assert.True(Find("GameOverMenu").activeSelf);
    }

    [Fact]
    public void TimerCountsScaledTime()
    {
        Engine.Boot("GameScene");
        Frames(10);
        // The one frame played, 1/60 s or about 0.0167 s, shows as .02.
        Assert.Equal("Time\n00:00:00.02", Text("Timer")); // paused after the first frame
        Press(KeyCode.Escape);
        Frames(59);
        // The first frame plus 59 more make 60 frames, exactly 1.00 s.
        Assert.Equal("Time\n00:00:01.00", Text("Timer"));
        // At this scale one 1/60 s frame counts 3725.5 s, which on top of 1 s gives 3726.5 s, that
        // is 1 h 2 min 6.5 s.
        Time.timeScale = 3725.5f * 60;
        Engine.Frame();
        Assert.Equal("Time\n01:02:06.50", Text("Timer"));
    }

    [Fact]
    public void CursorFollowsMouseAndDrawsLine()
    {
        StartGame();
        Assert.False(Cursor.visible);
        // Screen point (1000, 504) puts the Cursor at world (5, 2).
        Engine.Mouse(1000, 504);
        Engine.Frame();
        Assert.Equal((5f, 2f), (Find("Cursor").transform.position.x, Find("Cursor").transform.position.y));
        var line = Get<LineRenderer>("Cursor");
        // With direction (1, -1), the line's first point has the cursor's x of 5 and its second
        // point has x 1; HideLine then disables it.
        MouseBehaviour.Instance.DrawLine(new Vector2(1, -1));
        Assert.True(line.enabled);
        Assert.Equal((5f, 1f), (line.GetPosition(0).x, line.GetPosition(1).x));
        MouseBehaviour.Instance.HideLine();
        Assert.False(line.enabled);
    }

    [Fact]
    public void HotSpringsCycleByFrame()
    {
        Engine.Boot("GameScene");
        var look = Get<SpriteRenderer>("HotSprings");
        // Of the 16 sampled frames, index 2 shows hotSprings0, indexes 3, 7 and 11 each show the
        // next sprite, and index 15 wraps back to hotSprings0, so four sprites cycle, one every
        // four frames.
        var names = Enumerable.Range(0, 16).Select(_ => { Engine.Frame(); return look.sprite.name; }).ToList();
        Assert.Equal("hotSprings0 hotSprings1 hotSprings2 hotSprings3 hotSprings0", string.Join(" ", new[] { 2, 3, 7, 11, 15 }.Select(i => names[i])));
    }
}
