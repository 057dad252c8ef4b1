// What every test starts from: a fresh world with the example's levels, and the example's own commands.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
    protected readonly List<string> sounds = new List<string>(), printed = new List<string>();

    protected void Start(string level = "Level-1")
    {
        Host.Reset();
        Host.OnSound = sounds.Add;
        Host.OnPrint = printed.Add;
        Levels.Register();
        Host.Load(level);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var c in commands) Assert.True(Play.Command(c), c);
    }

    protected static GameObject Find(string name) => Host.Object(name);
    protected static GameCenter Center => Find("GameCenter").GetComponent<GameCenter>();
}
