using MadLevelManager;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a level through the start program's own scene code, as the program does.</summary>
public abstract class LevelTest
{
    protected LevelTest(string level = "Level 1")
    {
        Input.held.Clear();
        PlayerController.attack = PlayerController.attack2 = PlayerController.attack3 = false;
        LevelScene.Start(level);
        Engine.Frame();
    }

    protected static LevelManager Level => (LevelManager)Object.FindObjectOfType(typeof(LevelManager));
    protected static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;

    protected static void Hold(string key, float seconds)
    {
        Input.held.Add(key);
        Engine.Run(seconds);
        Input.held.Remove(key);
    }

    /// <summary>Presses ok on the start canvas.</summary>
    protected static void Play()
    {
        Level.ok();
        Engine.Frame();
    }

    /// <summary>Takes an animal's health below 0, and lets it die and the level count it.</summary>
    protected static void Kill(Enemy animal)
    {
        animal.Health = -1;
        Engine.Frame();
        Engine.Frame();
    }
}
