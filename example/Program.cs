// The start: does the Unity player's part. It makes the scenes, loads main_menu and reads
// commands, one a line, from standard input until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The --touch flag makes level scenes carry on-screen controls instead of a gamepad
    /// controller. Engine.quit is checked before each read, so once Application.Quit has run no
    /// further line is taken, and the loop also ends when standard input runs out.
    /// </summary>
    public static void Main(string[] args)
    {
        Scenes.Start(args.Contains("--touch"));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Do(line, Console.Out);
        }
    }

    public static void Do(string line, TextWriter output)
    {
        // Splits on the first space only: "click Start" gives the command click and the argument
        // Start, and any later spaces stay in the argument, which is then trimmed.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                // Takes the first active object of that name that has a Button; a button that is
                // not interactable is reported as locked and its listeners are not called.
                Button button = Find(arg).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
                if (button == null)
                {
                    output.WriteLine("no button " + arg);
                }
                else if (!button.interactable)
                {
                    output.WriteLine(arg + " is locked");
                }
                else
                {
                    // Listeners run directly, in the order Scenes.Press added them, with no
                    // pointer event.
                    button.onClick.ForEach(listener => listener());
                }
                break;
            case "touch":
                // Every active object of that name that handles pointer-down gets its own fresh
                // event; ToList fixes the set of handlers before any of them runs.
                Find(arg).Select(go => go.GetComponent<IPointerDownHandler>()).Where(h => h != null).ToList().ForEach(h => h.OnPointerDown(new PointerEventData()));
                break;
            case "untouch":
                Find(arg).Select(go => go.GetComponent<IPointerUpHandler>()).Where(h => h != null).ToList().ForEach(h => h.OnPointerUp(new PointerEventData()));
                break;
            case "press":
                // Enum.Parse throws on a name KeyCode does not have, and that exception leaves Do
                // and Main. A pressed key counts as down only through the Update of the first Step
                // below, and stays held until release.
                Engine.Press(Enum.Parse<KeyCode>(arg));
                break;
            case "release":
                Engine.Release(Enum.Parse<KeyCode>(arg));
                break;
            case "wait":
                // Counts frames of 0.02 seconds whatever the time scale: wait 1 gives 50 Steps,
                // wait 0.005 gives none. It returns before the two Steps below, so it adds none of
                // them.
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return;
            case "screen":
                Screen(output);
                return;
            case "":
                return;
            default:
                output.WriteLine("unknown command: " + line);
                return;
        }
        // The input lands in a frame; a scene it loads starts in the next.
        Engine.Step();
        Engine.Step();
    }

    static IEnumerable<GameObject> Find(string name)
    {
        // Only objects active in the hierarchy count, and prefabs never do, as Engine keeps them
        // out of its object list; the result is a list, so callers can change the scene while
        // using it.
        return Engine.objects.Where(go => go.name == name && go.activeInHierarchy).ToList();
    }

    static IEnumerable<T> Shown<T>() where T : Behaviour
    {
        // Only the object's activity is checked, so a disabled component is still listed.
        return Engine.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).Where(c => c != null).ToList();
    }

    static void Screen(TextWriter output)
    {
        output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (Text text in Shown<Text>())
        {
            output.WriteLine("text " + text.name + ": " + text.text);
        }
        foreach (Button button in Shown<Button>())
        {
            output.WriteLine("button " + button.name + (button.interactable ? "" : " (locked)"));
        }
        foreach (Image image in Shown<Image>())
        {
            // The colour word is added only while a RankView is shown and the image colour matches
            // one of its entries.
            output.WriteLine("image " + image.name + ": " + (image.enabled ? "shown" : "hidden") + ColourName(image.color) + (image.sprite == null ? "" : " " + image.sprite.name));
        }
        AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();
        // A missing clip prints as an empty name; the last sound is whatever any source last
        // played with PlayOneShot.
        output.WriteLine("music: " + music.clip?.name + " volume " + music.volume);
        output.WriteLine("last sound: " + AudioSource.last_shot?.name);
        foreach (Boat boat in Shown<Boat>())
        {
            output.WriteLine("boat " + boat.name + " " + boat.clr + " at " + boat.transform.position + " lap " + boat.current_lap
                + " pitch " + boat.engine.pitch.ToString("F2") + (boat.engine.mute ? " muted" : ""));
        }
    }

    // The boat colour a rank image shows, as RankView maps them.
    static string ColourName(Color colour)
    {
        // Reads RankView's private colors table by reflection and returns the first key whose
        // colour equals the given one, with a leading space, such as " Blue"; with no RankView
        // shown, or no match, the result is empty.
        RankView view = Shown<RankView>().FirstOrDefault();
        if (view == null)
        {
            return "";
        }
        Dictionary<LevelData.BoatsColors, Color> colours = (Dictionary<LevelData.BoatsColors, Color>)typeof(RankView)
            .GetField("colors", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        return colours.Where(c => c.Value == colour).Select(c => " " + c.Key).FirstOrDefault() ?? "";
    }
}
