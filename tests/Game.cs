// What every test starts from: a fresh world with the example's levels, and the example's own commands.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
    protected readonly List<string> sounds = new List<string>(), printed = new List<string>();

    protected void Start(string level = "Level-1") => Program.Begin(level, sounds.Add, printed.Add);

    protected static void Do(params string[] commands)
    {
        foreach (var c in commands) Assert.True(Play.Command(c), c);
    }

    // A pull from the seat at -6,-1.7 by dx left and dy down, then the release.
    protected static void Shoot(float dx, float dy) =>
        Do("press -6 -1.7", FormattableString.Invariant($"move {-6 - dx} {-1.7 - dy}"), "wait 0.1", "release");

    // A left click at 0,0 in a frame that runs no physics step.
    protected static void ClickBetweenSteps()
    {
        Do("move 0 0");
        while (Host.FixedStepNext) Host.Frames(1);
        Host.Button(0, true);
        Host.Frames(1);
        Host.Button(0, false);
        Host.Frames(1);
    }

    protected static GameObject Find(string name) => Host.Object(name);
    protected static void Gone(UnityEngine.Object o) => Assert.True(o == null);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    // A copy of the sow's template (0 piglet, 1 real pig, 2 monster) at x, y.
    protected static GameObject Spawn(int template, float x, float y)
    {
        GameObject g = UnityEngine.Object.Instantiate(Get<母猪>("母猪").猪仔模板[template]);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    protected static GameCenter Center => Find("GameCenter").GetComponent<GameCenter>();
}
