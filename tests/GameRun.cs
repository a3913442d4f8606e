using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the example host, from a fresh state and a temporary data folder.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly string DataPath = Directory.CreateTempSubdirectory("game").FullName;
    public Host Host { get; private set; }
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    static Dictionary<FieldInfo, object> initial;

    /// <param name="prefs">Lines of the preferences file, such as "Language=1".</param>
    public GameRun(params string[] prefs)
    {
        // The game keeps its state in statics: put every one back to the value it had before the first run.
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(Dat_Game).Assembly.GetTypes())
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
        }
        File.WriteAllLines(Path.Combine(DataPath, "prefs.txt"), prefs);
        Console.SetOut(output);
        Restart();
    }

    /// <summary>Starts the game again on the same data folder, as a player who quit and came back.</summary>
    public void Restart()
    {
        foreach (var (f, v) in initial) f.SetValue(null, v is Array a ? a.Clone() : v);
        Host = new Host(DataPath);
    }

    /// <summary>Plays the commands and returns all that the run printed so far.</summary>
    public string Play(params string[] commands)
    {
        foreach (string c in commands) Host.Command(c);
        return output.ToString();
    }

    public static GameObject Find(string name) => Host.Find(name);

    /// <summary>An object by name, active or not.</summary>
    public static GameObject FindAny(string name) => Engine.Hierarchy(true).Last(g => g.name == name);

    /// <summary>A level of the mixer that both groups share.</summary>
    public float Mixer(string name) { Host.musicMix.audioMixer.GetFloat(name, out float v); return v; }

    /// <summary>The animator of an object by name, active or not.</summary>
    public static Animator Anim(string name) => FindAny(name).GetComponent<Animator>();

    public static bool Playing(int sound) => SoundManager.Instance.currentSFXID.Contains(sound);

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(DataPath, true);
    }
}
