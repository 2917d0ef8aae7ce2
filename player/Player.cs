/*
 * Drives the built game from typed lines. Start must run first: it clears the engine, builds and
 * activates the game, and stores the camera that every later command uses to convert between world
 * and screen points. Run splits a line into words and hands them to Do. Do picks a command by its
 * verb and word count, then feeds the engine synthetic touch frames or the back key, sends a
 * message, or closes an ad. Taps and drags only reach objects that InView judges to be on screen.
 */
using System;
using System.Globalization;
using com.talrivan.ads;
using UnityEngine;

/// <summary>
/// Plays the engine's part for a person: starts the game and turns typed commands into taps, keys,
/// messages and time. Each command but wait and screen is followed by one second of play.
/// </summary>
public static class Player
{
    public const string Commands =
        "commands: tap NAME | drag NAME X Y | pinch PIXELS | back | wait SECONDS | send NAME METHOD [ARG] | closead | screen";

    static Camera view;

    /// <summary>
    /// Clears the engine, builds and wakes the game, and lets the main menu slide in.
    /// </summary>
    public static void Start(string prefsPath)
    {
        Engine.Clear(prefsPath);
        GameObject root = GameBuilder.Build();
        // Found by name after Build, so the camera must keep the name Main Camera.
        view = Engine.Find("Main Camera").GetComponent<Camera>();
        root.SetActive(true);
        Engine.Run(1f);
    }

    public static void Run(string line)
    {
        // Runs of spaces are dropped, so a line with padding around tap and PlayButton is still
        // two words; a blank line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try
        {
            if (!Do(words))
                Console.WriteLine(Commands);
        }
        catch (FormatException)
        {
            // A number that Number cannot parse lands here and prints the usage instead of
            // stopping the program.
            Console.WriteLine(Commands);
        }
    }

    static bool Do(string[] w)
    {
        // The key joins the verb and the word count, so tap with no name becomes tap 1, which
        // matches no case and makes Run print the usage.
        switch (w[0] + " " + w.Length)
        {
            case "tap 2":
                // A name that is missing, inactive or out of view prints a note and counts as
                // handled, so no frame is sent and no second passes.
                if (!Visible(w[1], out Vector2 at))
                    return true;
                Engine.Frame(new[] { Finger(0, at, TouchPhase.Began) });
                Engine.Frame(new[] { Finger(0, at, TouchPhase.Ended) });
                break;
            case "drag 4":
                if (!Visible(w[1], out Vector2 from))
                    return true;
                // The target is given as a world point and turned into screen pixels by the
                // camera.
                Vector2 to = view.WorldToScreenPoint(new Vector3(Number(w[2]), Number(w[3])));
                Engine.Frame(new[] { Finger(0, from, TouchPhase.Began) });
                // Ten moves of a tenth of the distance each, with that step as every frame's
                // delta. A drag 100 pixels to the right moves 10 pixels per frame, twelve frames
                // in all counting the began and ended ones.
                Vector3 step = (Vector3)(to - from) * 0.1f;
                for (int i = 1; i <= 10; i++)
                    Engine.Frame(new[] { Finger(0, from + (Vector2)(step * i), TouchPhase.Moved, step) });
                Engine.Frame(new[] { Finger(0, to, TouchPhase.Ended) });
                break;
            case "pinch 2":
                Pinch(Number(w[1]));
                break;
            case "back 1":
                Engine.Frame(key: KeyCode.Escape);
                break;
            case "wait 2":
                // Returns before the shared second below, so wait 2 runs exactly two seconds.
                Engine.Run(Number(w[1]));
                return true;
            case "send 3":
            case "send 4":
                GameObject target = Engine.Find(w[1]);
                if (target == null)
                {
                    Console.WriteLine("no object named " + w[1]);
                    return true;
                }
                // The optional argument is passed as a bool when it reads true or false in any
                // letter case, and otherwise as the text itself; with no fourth word, null is
                // sent.
                target.SendMessage(w[2], w.Length < 4 ? null : bool.TryParse(w[3], out bool flag) ? flag : w[3]);
                break;
            case "closead 1":
                // Does nothing when no ads instance exists.
                TalrivanAds.instance?.closePopup();
                break;
            case "screen 1":
                Screen();
                return true;
            default:
                return false;
        }
        Engine.Run(1f);
        return true;
    }

    static float Number(string text)
    {
        // The invariant culture keeps the dot as the decimal point, so 0.5 parses the same on
        // every machine.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static Touch Finger(int id, Vector2 at, TouchPhase phase, Vector2 delta = default)
    {
        return new Touch { fingerId = id, position = at, phase = phase, deltaPosition = delta };
    }

    static bool Visible(string name, out Vector2 at)
    {
        GameObject go = Engine.Find(name);
        // The point is filled in even when the object is off screen; callers use it only when true
        // is returned.
        at = go == null ? default : (Vector2)view.WorldToScreenPoint(go.transform.position);
        if (go != null && go.activeInHierarchy && InView(go.transform))
            return true;
        Console.WriteLine(name + " is not on screen");
        return false;
    }

    /// <summary>
    /// Two fingers either side of the screen's centre, moved apart by pixels in ten steps.
    /// </summary>
    static void Pinch(float pixels)
    {
        Vector2 centre = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        // Each finger moves pixels/20 per step for ten steps, so each travels pixels/2 and the gap
        // between them grows by pixels. For example, pinch 200 takes the fingers from 200 to 400
        // pixels apart; a negative number brings them together.
        Vector2 gap = new Vector2(100f, 0f), step = new Vector2(pixels / 20f, 0f);
        Engine.Frame(new[] { Finger(0, centre - gap, TouchPhase.Began), Finger(1, centre + gap, TouchPhase.Began) });
        for (int i = 1; i <= 10; i++)
        {
            gap = gap + step;
            Engine.Frame(new[]
            {
                Finger(0, centre - gap, TouchPhase.Moved, default(Vector2) - step),
                Finger(1, centre + gap, TouchPhase.Moved, step)
            });
        }
        Engine.Frame(new[] { Finger(0, centre - gap, TouchPhase.Ended), Finger(1, centre + gap, TouchPhase.Ended) });
    }

    /// <summary>
    /// Each active object with an enabled renderer that lies inside the view.
    /// </summary>
    static void Screen()
    {
        if (!view.enabled)
            Console.WriteLine("(the game is paused behind the ad)");
        foreach (GameObject go in Engine.objects)
        {
            Renderer r = go.renderer;
            if (r == null || !r.enabled || !go.activeInHierarchy || !InView(go.transform))
                continue;
            // A sprite renderer reports its sprite's name. Any other renderer reports its
            // material's texture: the camera feed as live or still, a Texture2D as a photo with
            // its size, and anything else as blank.
            string look = r is SpriteRenderer s ? "sprite " + s.sprite?.name : r.material.mainTexture switch
            {
                WebCamTexture cam => cam.isPlaying ? "live camera picture" : "still camera picture",
                Texture2D photo => "photo " + photo.width + "x" + photo.height,
                _ => "blank"
            };
            // Scale is printed only when x or y differs from 1.
            Vector3 scale = go.transform.lossyScale;
            Console.WriteLine("  " + go.name + ": " + look + " at " + go.transform.position +
                (scale.x == 1f && scale.y == 1f ? "" : " scale " + scale));
        }
    }

    static bool InView(Transform t)
    {
        Vector3 d = t.position - view.transform.position;
        // Only the object's position is tested, not its size, against the camera's half width and
        // half height. With size 5 and aspect 0.6, a |dx| up to 3 and a |dy| up to 5 count as in
        // view.
        return Math.Abs(d.x) <= view.orthographicSize * view.aspect && Math.Abs(d.y) <= view.orthographicSize;
    }
}
