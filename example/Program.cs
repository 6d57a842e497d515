using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does Unity's part. It registers the scenes, boots the player at GameInit, runs
/// frames and drives the player's touches for the job named on the command line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string job = args.Length > 0 ? args[0] : "level";
        // A job "fish-slicing" is played by Jobs.FishSlicing; "console" by Jobs.ConsoleJob (Jobs.Console would hide System.Console).
        string method = string.Concat(job.Split('-').Select(w => char.ToUpper(w[0]) + w.Substring(1)));
        MethodInfo run = typeof(Jobs).GetMethod(method, BindingFlags.Public | BindingFlags.Static)
            ?? typeof(Jobs).GetMethod(method + "Job", BindingFlags.Public | BindingFlags.Static);
        if (run == null)
        {
            Console.WriteLine($"unknown job '{job}'");
            return 2;
        }
        bool ok = (bool)run.Invoke(null, null);
        Console.WriteLine(ok ? $"job {job}: done" : $"job {job}: FAILED");
        return ok ? 0 : 1;
    }
}

/// <summary>What the player's build holds: the boot scene with GameInit, and the scene "Main".</summary>
public static class Player
{
    public const string BootScene = "Boot";
    public const string MainScene = "Main";

    /// <summary>Starts the player as Unity would: boot scene first, frames until "Main" is active.</summary>
    public static GameInit Boot()
    {
        Engine.Reset();
        // The config host can't be had here: unless a replacement server is set, it points at a
        // closed port on this machine, and the game falls back to its shipped config.
        if (System.Environment.GetEnvironmentVariable(UnityEngine.Networking.UnityWebRequest.HostsVariable) == null)
            System.Environment.SetEnvironmentVariable(UnityEngine.Networking.UnityWebRequest.HostsVariable, "config.example=http://127.0.0.1:1");
        SceneManager.RegisterScene(BootScene, BuildBoot);
        SceneManager.RegisterScene(MainScene, MainSceneBuilder.Build);
        Engine.Boot();
        SceneManager.LoadScene(BootScene);
        Engine.Step();
        return UnityEngine.Object.FindObjectOfType<GameInit>();
    }

    /// <summary>Runs frames until "Main" is the active scene.</summary>
    public static bool RunUntilMain(int maxFrames = 600)
        => Engine.StepUntil(() => SceneManager.GetActiveScene().name == MainScene, maxFrames);

    private static void BuildBoot()
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        var bar = new GameObject("LoadingBar", typeof(RectTransform));
        bar.transform.SetParent(canvas.transform, false);
        bar.transform.localScale = new Vector3(0f, 1f, 1f);
        var init = new GameObject("GameInit").AddComponent<GameInit>();
        Inspector.Set(init, "loadingBar", (RectTransform)bar.transform);
    }
}

/// <summary>Sets the serialized fields of a scene object, as the scene file does in Unity.</summary>
public static class Inspector
{
    public static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return; }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public static T Get<T>(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
