using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the player, as a user starts it, in its own data and gallery folders; the game's
/// static state is set back to what a new process has. Run takes the player's commands.
/// </summary>
public class Session
{
    public readonly List<string> output = new List<string>();
    public readonly string data;
    public string gallery => Path.Combine(data, "Gallery");

    /// <summary>The game's static fields as a new process has them, taken before any test runs.</summary>
    static readonly Dictionary<FieldInfo, object> initial = typeof(GameManager).Assembly.GetTypes()
        .Where(t => !t.Name.Contains('<') && !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Copy(f.GetValue(null)));

    static object Copy(object value) => value is Array array ? array.Clone()
        : value is System.Collections.IList list && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), list) : value;

    /// <summary>folder: an earlier session's data, for a later start on the same device.</summary>
    public Session(string prefs = null, string packages = null, string folder = null)
    {
        data = folder ?? Directory.CreateTempSubdirectory("game").FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        Environment.SetEnvironmentVariable("GALLERY_PATH", gallery);
        Environment.SetEnvironmentVariable("ANDROID_PACKAGES", packages);
        if (prefs != null) File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), prefs);
        foreach (var field in initial) field.Key.SetValue(null, Copy(field.Value));
        Host.Output = output.Add;
        Program.Start();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int from = output.Count;
        foreach (string command in commands) Program.Run(command);
        return string.Join("\n", output.Skip(from));
    }

    public GameObject Find(string path) => Program.Find(path);
    public T Get<T>(string path) => Find(path).GetComponent<T>();
    public string Pref(string key) => File.ReadAllLines(Path.Combine(data, "PlayerPrefs.txt")).Select(l => l.Substring(l.IndexOf(' ') + 1))
        .Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();
}
