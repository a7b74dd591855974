using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on the example's build list, on an emulated 1280x720 Android phone, with nothing saved;
// what the scripts and stand-ins print is kept.
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Scenes.ScoresUrl = null;
        GiftizBinding.giftizButtonState = GiftizBinding.GiftizButtonState.Giftiz;
        Scenes.Setup(1280, 720);
    }

    public void Dispose() => Console.SetOut(console);

    protected string Printed => output.ToString();

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    // Loads a scene and runs its first frame.
    protected static void Load(int scene)
    {
        Application.LoadLevel(scene);
        Host.Frame();
        Host.Frame();
    }

    protected static string Label(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

    protected static Cube Tile(float x, float z) =>
        GameObject.FindGameObjectsWithTag("Cube").Select(t => t.GetComponent<Cube>()).Single(c => c.transform.position == new Vector3(x, 0, z));

    // A build list of `count` copies of one level, then the scene after the last level, the menu and the level select.
    protected static void Levels(int count, string[] rows, int twoStar = 3, int threeStar = 2)
    {
        var scenes = new List<Action> { () => { } };
        scenes.AddRange(Enumerable.Repeat<Action>(() => Scenes.Level(rows, twoStar, threeStar), count));
        scenes.AddRange(new Action[] { () => { }, Scenes.Menu, Scenes.LevelSelect });
        Host.Reset(1280, 720, RuntimePlatform.Android, scenes.ToArray());
    }

    // Level 2 solved in its fewest moves: the teleporter pair, the diagonal tile, the moon.
    protected static void SolveLevel2() => Run("tap 2 0", "tap 0 -1", "tap 1 -2", "tap 1 -1", "tap 2 -1", "tap 2 -2");
}
