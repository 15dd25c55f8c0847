// Starts the game: loads the main scene, then plays it from typed commands, one a line, until quit
// or the end of input. The commands stand for a player's taps and drags (see the README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Run(line))
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        Engine.Quit();
    }

    /// <summary>
    /// Carries out one command; false once the game is closed.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ');
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "tap":
                Tap(Find(rest));
                break;
            case "drag":
                Drag(Find(words[1]), words.Length > 2 ? Find(words[2]) : null);
                break;
            case "send":
                int cut = rest.LastIndexOf(' ');
                Find(rest.Substring(0, cut)).SendMessage(rest.Substring(cut + 1));
                break;
            case "show":
                Show(Find(rest == "" ? "UI Root" : rest), 0);
                break;
            case "pause":
                Engine.Pause();
                break;
            case "quit":
                Engine.Quit();
                return false;
            default:
                Console.WriteLine("commands: wait S, tap NAME, drag FROM [TO], send NAME METHOD, show [NAME], pause, quit");
                break;
        }
        return true;
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            throw new ArgumentException("nothing active is called " + name);
        }
        return go;
    }

    /// <summary>
    /// Sends OnClick, as NGUI does for a tap; an object whose collider is off takes no tap.
    /// </summary>
    static void Tap(GameObject go)
    {
        Collider collider = go.GetComponent<Collider>();
        if (collider == null || collider.enabled)
        {
            go.SendMessage("OnClick");
        }
    }

    /// <summary>
    /// Drops the drag item in from on what lies on top at to: its spinner or box, else to itself;
    /// with no to, on nothing.
    /// </summary>
    static void Drag(GameObject from, GameObject to)
    {
        GameObject item = from.GetComponentInChildren<UIDragDropItem>().gameObject;
        GameObject surface = to;
        for (int i = to == null ? -1 : to.transform.childCount - 1; i >= 0 && surface == to; i--)
        {
            Transform child = to.transform.GetChild(i);
            if (child.gameObject.activeSelf && (child.GetComponent<SpinnerItem>() != null || child.GetComponent<BoxItem>() != null))
            {
                surface = child.gameObject;
            }
        }
        item.SendMessage("OnDragDropStart");
        item.SendMessage("OnDragDropRelease", surface);
    }

    /// <summary>
    /// Prints the active objects as an indented tree, with each label's text, sprite's name and
    /// slider's value; a disabled widget is marked hidden.
    /// </summary>
    static void Show(GameObject go, int depth)
    {
        string line = new string(' ', depth * 2) + go.name;
        UILabel label = go.GetComponent<UILabel>();
        UISprite sprite = go.GetComponent<UISprite>();
        UISlider slider = go.GetComponent<UISlider>();
        UIWidget widget = go.GetComponent<UIWidget>();
        line += label != null ? " \"" + label.text + "\"" : "";
        line += sprite != null && sprite.spriteName != null ? " [" + sprite.spriteName + "]" : "";
        line += slider != null ? " " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) : "";
        line += widget != null && !widget.enabled ? " (hidden)" : "";
        Console.WriteLine(line);
        foreach (Transform child in Enumerable.Range(0, go.transform.childCount).Select(go.transform.GetChild))
        {
            if (child.gameObject.activeSelf)
            {
                Show(child.gameObject, depth + 1);
            }
        }
    }
}
