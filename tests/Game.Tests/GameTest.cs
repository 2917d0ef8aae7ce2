using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a cleared engine with its own saved-settings file, and keeps what the
/// game prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(output);
        Engine.Clear(prefs);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    protected string Said()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Player.Run(command);
    }

    /// <summary>
    /// The lines of the screen command: what a person sees.
    /// </summary>
    protected string[] Seen()
    {
        Said();
        Play("screen");
        return Said().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
    }

    protected static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    protected static GameObject Find(string name)
    {
        return Engine.Find(name);
    }

    protected static string SpriteOf(string name)
    {
        return Find(name).GetComponent<SpriteRenderer>().sprite.name;
    }

    protected static string ActiveScene()
    {
        return new[] { "MainMenu", "ChangeItem", "TakePicture", "Loading" }.Single(s => Find(s).activeSelf);
    }

    /// <summary>
    /// One frame with one finger at a world point.
    /// </summary>
    protected static void Touch(float x, float y, TouchPhase phase)
    {
        Vector2 at = Camera.main.WorldToScreenPoint(new Vector3(x, y));
        Engine.Frame(new[] { new Touch { position = at, phase = phase } });
    }

    /// <summary>
    /// A new object, inactive until the caller has set its fields and activates it.
    /// </summary>
    protected static T Make<T>(string name, float x = 0f, float y = 0f, Transform parent = null)
        where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, -1f);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<T>();
    }
}
