// The start: does the host's part of the Unity engine. It loads build index 0, then reads one
// command a line, feeds it to the game as input, runs frames and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // The floats below are parsed and printed through the current culture, so with the
        // invariant culture "wait 0.5" reads as half a second and times print with a dot on any
        // machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Register has to come first, because Boot loads build index 0 through the builder
        // registered for it.
        Scenes.Register();
        Engine.Boot(0);
        string line;
        while (Engine.running && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (SystemException)
            {
                // A missing word, a bad number, an unknown key name, no object of that name (First
                // throws) and the default case all raise exceptions that derive from
                // SystemException. A bad line is therefore reported and the next line is read.
                Console.WriteLine("Unknown command: " + line);
            }
        }
    }

    /// <summary>
    /// key NAME, mouse X Y, click, rclick, press NAME, slide NAME VALUE, wait SECONDS, show.
    /// </summary>
    public static void Run(string line)
    {
        // Repeated spaces make no empty words. A blank line gives no words at all, so
        // FirstOrDefault yields null and the null case does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "mouse":
                // Takes world coordinates and turns them into a screen point through the camera
                // tagged MainCamera. z is 0, where Scenes places its objects.
                Engine.MoveMouse(Camera.main.WorldToScreenPoint(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0)));
                break;
            case "click":
                Engine.PressMouseButton(0);
                break;
            case "rclick":
                Engine.PressMouseButton(1);
                break;
            case "press":
                // The words after "press" form the name, so "press How To Play" finds that button.
                // With no EventSystem, as in the game scene, ?. skips the whole call, Find
                // included, and only a frame runs.
                UnityEngine.Object.FindObjectOfType<EventSystem>()?.Click(Find<Button>(string.Join(" ", words[1..])).gameObject);
                break;
            case "slide":
                // The last word is the value and the words before it are the name, so "slide
                // Master 0.5" sets the slider named Master to 0.5.
                Find<Slider>(string.Join(" ", words[1..^1])).value = float.Parse(words[^1]);
                break;
            case "wait":
                // Seconds become frames at Engine.frameTime, so "wait 1" runs 1 / 0.02 = 50
                // frames. The loop stops early once the game stops running.
                for (int frames = (int)Math.Round(float.Parse(words[1]) / Engine.frameTime); frames > 0 && Engine.running; frames--)
                {
                    Engine.RunFrame();
                }
                // Returns rather than breaks, so no extra frame is added after the wait.
                return;
            case "show":
                Show();
                return;
            case null:
                return;
            default:
                throw new FormatException();
        }
        // Each input command ends with one frame, so scripts see the key, button or mouse position
        // in that frame's updates before RunFrame clears input.
        Engine.RunFrame();
    }

    private static T Find<T>(string name) where T : Component
    {
        // Searches the active scene's roots depth first and skips inactive objects. It takes the
        // first match by object name, so in the menu "press Back" hits the Back button of How To
        // Play, the first one built.
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(root => root.GetComponentsInChildren<T>()).First(c => c.name == name);
    }

    /// <summary>
    /// Stands in for the renderer: each active object under its parent, where it is and what it
    /// draws.
    /// </summary>
    private static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + ", time " + Time.time.ToString("0.00") + " s"
            + (Time.timeScale == 0 ? " (paused: time stands still)" : ""));
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Show(root.transform, "");
        }
    }

    private static void Show(Transform t, string indent)
    {
        // An inactive object is left out together with all its children, whatever their own
        // activeSelf.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        // The cast to Vector2 drops z, so only the world x and y print.
        string line = indent + t.name + " " + (Vector2)t.position;
        SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            line += " " + (sprite.sprite == null ? "no sprite" : sprite.sprite.name) + Tint(sprite.color) + (sprite.enabled ? "" : " hidden");
        }
        Slider slider = t.GetComponent<Slider>();
        if (slider != null)
        {
            line += " bar " + slider.value.ToString("0.##") + "/" + slider.maxValue.ToString("0.##");
        }
        Image image = t.GetComponent<Image>();
        if (image != null)
        {
            line += " fill " + image.fillAmount.ToString("0.##") + Tint(image.color);
        }
        ParticleSystemRenderer particles = t.GetComponent<ParticleSystemRenderer>();
        if (particles != null)
        {
            line += " particles " + (particles.material == null ? "" : particles.material.name);
        }
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), indent + "  ");
        }
    }

    private static string Tint(Color color)
    {
        // Opaque white prints nothing and any other color is appended, so a plain sprite shows
        // only its name.
        return color.r == 1 && color.g == 1 && color.b == 1 && color.a == 1 ? "" : " " + color;
    }
}
