/*
 * Gives the test classes a common base. xUnit builds one instance per test, and each instance
 * sends the console to a fresh writer and boots the host, then drives the game with text commands.
 * Parallel runs are disabled because the console and the static lookups are shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the example host joins it: a new run, its scenes and its commands.</summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        Host.Boot();
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Do(line);
    }

    /// <summary>
    /// For example, mission 7 becomes "click StartPlayButton", "click Car1Button", "click
    /// Mission7", since dividing by five picks the car button.
    /// </summary>
    protected static void StartMission(int mission) => Do("click StartPlayButton", $"click Car{mission / 5}Button", $"click Mission{mission}");
    protected static void ClearCubes(int count) => Do(Enumerable.Range(0, count).Select(n => "drive Cube" + n).ToArray());
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static GameObject Get(string name) => Engine.Objects.First(o => o.name == name);
    protected static string Text(string name) => Get(name).GetComponent<Text>().text;
    protected static bool Usable(string name) => Get(name).GetComponent<Button>().interactable;
    protected static int Score => PlayerPrefs.GetInt("Score");
    protected static RigidbodyConstraints Vehicle => GameObject.FindGameObjectWithTag("vehical").GetComponent<Rigidbody>().constraints;
}
