// The host's part: reads the commands from standard input, one a line, and drives the stand-in's
// player loop with them (mouse, wait, key, click, hit, show).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Turns text commands into game input: each line sets input state, runs frames, calls a button,
/// makes a contact or prints a report.
/// </summary>
public static class Host
{
    /// <summary>
    /// The main menu is built before the first line is read. A command missing its word, a bad
    /// number or an unknown key throws and ends the run; show does not, since it takes its word
    /// with ElementAtOrDefault.
    /// </summary>
    public static void Run(TextReader input, TextWriter output)
    {
        Scenes.Start();
        string line;
        // Reading stops at the end of input or once the game has asked to quit, so lines after a
        // quit are never read.
        while (!PlayerLoop.QuitRequested && (line = input.ReadLine()) != null)
        {
            // A blank or all-space line gives no words, so FirstOrDefault is null and the null
            // case skips it.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case "mouse":
                    // Only x comes from the command; y stays at 540, the height Scenes.Start also
                    // uses.
                    Input.mousePosition = new Vector3(Number(words[1]), 540, 0);
                    break;
                case "wait":
                    Wait(Number(words[1]));
                    break;
                case "key":
                    // Enum.Parse throws for a name that KeyCode does not define. The key is only
                    // queued, and it counts as down during the next frame alone.
                    PlayerLoop.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "click":
                    if (!Click(words[1]))
                    {
                        output.WriteLine("no button " + words[1] + " is shown");
                    }
                    break;
                case "hit":
                    GameObject a = Find(words[1]), b = Find(words[2]);
                    if (a == null || b == null)
                    {
                        output.WriteLine("no object " + (a == null ? words[1] : words[2]) + " is running");
                    }
                    else
                    {
                        PlayerLoop.Contact(a, b);
                    }
                    break;
                case "show":
                    // With no second word, ElementAtOrDefault gives null, which Show treats as
                    // matching every running object.
                    Show(words.ElementAtOrDefault(1), output);
                    break;
                case null:
                    break;
                default:
                    output.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }

    // Runs S seconds of frames, 60 a second, until the game quits.
    public static void Wait(float seconds)
    {
        // The frame count is seconds times 60, rounded, so wait 1.5 runs 90 frames. The quit check
        // lets an Application.Quit during a frame cut the wait short.
        for (int frame = 0; frame < Math.Round(seconds * 60) && !PlayerLoop.QuitRequested; frame++)
        {
            PlayerLoop.Frame(1 / 60f);
        }
    }

    // A UI button: the public method on the running behaviour that has it.
    public static bool Click(string method)
    {
        // Searches running objects in scene order and takes the first script whose type has a
        // public method of that name with no parameters.
        MonoBehaviour button = PlayerLoop.Running.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().GetMethod(method, Type.EmptyTypes) != null);
        // The method runs outside a frame, so a Destroy or scene load it asks for takes effect
        // only when the next frame or contact ends.
        button?.GetType().GetMethod(method, Type.EmptyTypes).Invoke(button, null);
        return button != null;
    }

    // The first running object whose name or tag is the word.
    public static GameObject Find(string word) => PlayerLoop.Running.FirstOrDefault(o => o.name == word || o.tag == word);

    static void Show(string word, TextWriter output)
    {
        output.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + ", gravity " + Physics2D.gravity);
        // Matching is a case-sensitive substring of name or tag, so show Pin also lists PinLight
        // and every Pin(Clone).
        foreach (GameObject o in PlayerLoop.Running.Where(o => word == null || o.name.Contains(word) || o.tag.Contains(word)))
        {
            Transform t = o.transform;
            string line = string.Format(CultureInfo.InvariantCulture, "{0} [{1}] at {2}, angle {3:F1}, scale {4}", o.name, o.tag, t.position, t.rotation.eulerAngles.z, t.localScale);
            TextMeshProUGUI text = o.GetComponent<TextMeshProUGUI>();
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            Light light = o.GetComponent<Light>();
            AudioSource audio = o.GetComponent<AudioSource>();
            line += text == null ? "" : ", text \"" + text.text + "\"";
            line += sprite == null ? "" : ", sprite " + sprite.sprite?.name + " " + sprite.color;
            line += light == null ? "" : string.Format(CultureInfo.InvariantCulture, ", light {0} at {1:F3}", light.color, light.intensity);
            line += audio == null || !audio.isPlaying ? "" : string.Format(CultureInfo.InvariantCulture, ", plays {0} at {1:F2}", audio.clip?.name, audio.volume);
            output.WriteLine(line);
        }
    }

    /// <summary>
    /// Invariant culture makes 0.5 parse the same under any locale; text that is not a number
    /// throws FormatException.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}
