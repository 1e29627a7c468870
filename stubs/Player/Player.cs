// Stands in for the Unity player: starts scene "Start", runs the frames and takes typed commands, one a line,
// printing the screen after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Unlike Unity's player, whose frame time follows the real clock, each frame here moves time
    /// on by a fixed 1/30 s, and the frames run one after another with no waiting.
    /// </summary>
    const float Step = 1 / 30f;
    static GameObject dragged, pressed;

    public static void Main()
    {
        Scenes.Register();
        Engine.Start("Start");
        Frames(3);
        PrintScreen();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Do(line);
            PrintScreen();
        }
    }

    /// <summary>Carries out one command, then runs the frames of about three seconds (or of `wait S`).</summary>
    public static void Do(string line)
    {
        string[] args = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 3;
        Engine.Run(() =>
        {
            switch (args.FirstOrDefault())
            {
                case "click":
                    Engine.Active().First(go => go.name == args[1] && go.GetComponent<Button>() != null).GetComponent<Button>().onClick.Invoke();
                    break;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(args[1], true));
                    break;
                case "drag":
                    if (GameObject.Find("GameOver") != null)
                    {
                        Console.WriteLine("the popup covers the cards");
                        break;
                    }
                    if (dragged == null || !Engine.Active().Contains(dragged))
                    {
                        Transform cards = GameObject.Find("Cards").transform;
                        dragged = cards.GetChild(cards.childCount - 1).gameObject;
                        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                        dragged.GetComponent<IBeginDragHandler>().OnBeginDrag(new PointerEventData());
                    }
                    Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2 + float.Parse(args[1]), 0);
                    dragged.GetComponent<IDragHandler>().OnDrag(new PointerEventData());
                    break;
                case "drop":
                    GameObject card = dragged;
                    dragged = null;
                    card?.GetComponent<IEndDragHandler>().OnEndDrag(new PointerEventData());
                    break;
                case "press":
                    pressed = Named(args[1], args.Length > 2 ? int.Parse(args[2]) : 1);
                    Handler<IPointerDownHandler>(pressed).OnPointerDown(new PointerEventData());
                    break;
                case "release":
                    Handler<IPointerUpHandler>(pressed).OnPointerUp(new PointerEventData());
                    break;
                case "wait":
                    seconds = float.Parse(args[1]);
                    break;
                default:
                    Console.WriteLine("commands: click NAME, key escape, drag Y, drop, press NAME [N], release, wait S, quit");
                    break;
            }
        });
        Frames(seconds);
    }

    static void Frames(float seconds)
    {
        for (int i = 0; i <= Math.Ceiling(seconds / Step) && !Engine.Quit; i++) Engine.Frame(Step);
    }

    /// <summary>The n-th active object of that name.</summary>
    static GameObject Named(string name, int n)
    {
        return Engine.Active().Where(go => go.name == name).ElementAt(n - 1);
    }

    /// <summary>As the event system does, the handler on the object or the nearest of its parents.</summary>
    static T Handler<T>(GameObject go)
    {
        // Unlike Unity's event system, which sends no event when neither the object nor any parent
        // has the handler, this loop climbs past the root to a null parent and throws.
        Transform t = go.transform;
        while (t.GetComponent<T>() == null) t = t.parent;
        return t.GetComponent<T>();
    }

    /// <summary>Each active Text, Slider and Image sprite, in hierarchy order, with its object's path.</summary>
    static void PrintScreen()
    {
        if (Engine.Quit) return;
        Console.WriteLine("----");
        foreach (GameObject go in Engine.Active())
        {
            Text text = go.GetComponent<Text>();
            Slider slider = go.GetComponent<Slider>();
            Image image = go.GetComponent<Image>();
            string shown = text != null && text.text != "" ? text.text : slider != null ? slider.value.ToString() : image?.sprite?.name;
            if (shown == null) continue;
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            Console.WriteLine(path + ": " + shown);
        }
    }
}
