/*
 * Test helpers drive the scenes frame by frame: Load resets settings, keys, quit and pause flags,
 * then queues a scene and steps one frame; Tap, Frames and the lookup helpers play and inspect;
 * Log captures console output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as a player would: a fresh settings file, a fresh scene load, keys, clicks and pointer events.</summary>
public abstract class Play
{
    protected static void Load(string scene, string prefs = "")
    {
        // Setting path drops cached settings, so they are reread from the prefs text written next,
        // such as "score=3".
        PlayerPrefs.path = Path.GetTempFileName();
        File.WriteAllText(PlayerPrefs.path, prefs);
        foreach (KeyCode key in Enum.GetValues<KeyCode>()) Engine.Release(key);
        Engine.quitRequested = false;
        AudioListener.pause = false;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // LoadScene only queues the name, so this one step makes the scene load.
        Frames(1);
    }

    protected static void Frames(int n)
    {
        for (; n > 0; n--) Engine.Step();
    }

    protected static void Tap(KeyCode key)
    {
        Engine.Hold(key);
        Frames(1);
        // Releasing after one frame keeps the key from staying held into later frames.
        Engine.Release(key);
    }

    protected static GameObject Find(string name) => Scenes.Find(name);
    protected static string Shown(string name) => Find(name).GetComponent<Text>().text;
    protected static int Count(string name) => Engine.roots.Count(o => o.name == name);
    protected static Vector3 At(string name) => Find(name).transform.position;

    /// <summary>Console output of the action: Debug.Log and Debug.LogError lines.</summary>
    protected static string Log(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // The finally restores the console even when the action throws.
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }
}
