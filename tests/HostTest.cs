using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty PlayerPrefs and drives the game through host's commands.</summary>
public abstract class HostTest
{
    protected HostTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "qqzc-tests-playerprefs.json"));
        Environment.SetEnvironmentVariable("UNITY_PROXY", "http://127.0.0.1:9");
        PlayerPrefs.DeleteAll();
    }

    /// <summary>Boots the game and waits until the loading scene has handed over to main.</summary>
    protected static void StartGame()
    {
        Game.Boot();
        Do("wait 1");
    }

    protected static string Do(params string[] commands) => string.Join("\n", commands.Select(Game.Command));

    protected static GameObject Find(string name) => Game.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>A copy of a prefab, such as the ball or a prop, by the prefab's name.</summary>
    protected static Transform Clone(string prefab) => Find(prefab + "(Clone)")?.transform;

    protected static void AssertAt(float x, float y, Vector3 position)
    {
        Assert.Equal(x, position.x, 2);
        Assert.Equal(y, position.y, 2);
    }
}
