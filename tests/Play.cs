// Drives the example's scenes through the stand-in's host calls, as a player would.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play() => Scenes.Register();

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    // Runs frames until the condition holds, at most a minute of them.
    protected static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 3600 && !condition(); i++) Engine.Frame();
        Assert.True(condition());
    }

    protected static void Press(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame();
        Engine.Release(key);
    }

    static IEnumerable<GameObject> Tree(GameObject at) =>
        Enumerable.Range(0, at.transform.childCount).SelectMany(i => Tree(at.transform.GetChild(i).gameObject)).Prepend(at);

    protected static IEnumerable<GameObject> All(string name) => Engine.Roots.SelectMany(Tree).Where(g => g.name == name);

    protected static GameObject Find(string name) => All(name).First();

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static string Text(string name) => Get<TextMeshProUGUI>(name).text;

    protected static Transform Player => Find("Player").transform;

    // The notes in flight whose sprite is that instrument's.
    protected static List<GameObject> Notes(string instrument) =>
        All("Note(Clone)").Where(n => n.GetComponent<SpriteRenderer>().sprite.name == instrument + "Note").ToList();

    // The game scene, resumed from its opening pause.
    protected static void StartGame()
    {
        Engine.Boot("GameScene");
        Engine.Frame();
        Press(KeyCode.Escape);
    }

    // Holds the walk key towards x until the player is near it, then lets the player stop.
    protected static void WalkTo(float x)
    {
        var key = x > Player.position.x ? KeyCode.D : KeyCode.A;
        Engine.Press(key);
        Until(() => Math.Abs(Player.position.x - x) < 0.2f);
        Engine.Release(key);
        Frames(10);
    }

    // Puts the mouse on a world point (the camera is at the origin, 72 pixels a unit).
    protected static void Aim(float x, float y) => Engine.Mouse(640 + 72 * x, 360 + 72 * y);
}
