// The example: does the Unity player's part and no more. It creates scene 0's start object, runs frames
// in real time (60 a second, also while it waits for input), and takes the user's input as typed commands:
//   show                   the screen: active objects under the UI root with texts, buttons, sliders, sprites
//   click NAME|PATH        a click on the button (or other click handler) of that object
//   drag NAME DX DY        a finger drag on that object: begin, move by DX,DY, a frame, end
//   slide NAME VALUE       sets that slider's value
//   key KEYCODE down|up    presses or releases a key (W, S, Space ...)
//   mic LEVEL              the microphone's loudness, 0 to 1
//   wait SECONDS           lets that much time pass
//   quit                   ends the program (so does the end of the input)
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double nextFrame;

    static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        BlockingCollection<string> input = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) input.Add(line);
            input.CompleteAdding();
        }) { IsBackground = true }.Start();

        new GameObject("GameLaunch").AddComponent<GameLaunch>();
        while (true)
        {
            string line;
            if (input.TryTake(out line, 5))
            {
                if (!Run(line.Trim())) return;
            }
            else if (input.IsCompleted) return;
            Frames(0);
        }
    }

    /// <summary>
    /// Runs the frames that are due, then those of the next seconds, in real time.
    /// </summary>
    static void Frames(double seconds)
    {
        double until = clock.Elapsed.TotalSeconds + seconds;
        do
        {
            while (nextFrame <= clock.Elapsed.TotalSeconds)
            {
                Host.Step();
                nextFrame += Host.FrameTime;
            }
            double left = Math.Min(until, nextFrame) - clock.Elapsed.TotalSeconds;
            if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
        }
        while (clock.Elapsed.TotalSeconds < until);
    }

    static bool Run(string line)
    {
        string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        Console.WriteLine("> " + line);
        try
        {
            switch (a[0])
            {
                case "quit":
                    return false;
                case "show":
                    Show();
                    break;
                case "wait":
                    Frames(Number(a[1]));
                    break;
                case "click":
                    Click(Target(a[1]));
                    break;
                case "drag":
                    Drag(Target(a[1]), new Vector2(Number(a[2]), Number(a[3])));
                    break;
                case "slide":
                    Target(a[1]).GetComponent<Slider>().value = Number(a[2]);
                    break;
                case "key":
                    Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true), a[2] == "down");
                    break;
                case "mic":
                    Microphone.Loudness = Number(a[1]);
                    break;
                default:
                    Console.WriteLine("unknown command: " + a[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidOperationException)
        {
            Console.WriteLine(e.Message);
        }
        return true;
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static Transform UIRoot()
    {
        UIManager manager = UnityEngine.Object.FindObjectOfType<UIManager>();
        if (manager == null) throw new InvalidOperationException("the UI is not up yet");
        return manager.transform;
    }

    static string PathOf(Transform t, Transform root)
    {
        string path = t.name;
        for (Transform p = t.parent; p != null && p != root; p = p.parent) path = p.name + "/" + path;
        return path;
    }

    /// <summary>
    /// The active object under the UI root with that name, or whose path ends with it; where several
    /// fit, the one drawn last (on top).
    /// </summary>
    static GameObject Target(string name)
    {
        Transform root = UIRoot();
        Transform found = root.GetComponentsInChildren<Transform>()
            .Where(t => t.name == name || PathOf(t, root).EndsWith("/" + name) || PathOf(t, root) == name)
            .OrderBy(t => SortingOrder(t)).LastOrDefault();
        if (found == null) throw new InvalidOperationException("no active object " + name);
        return found.gameObject;
    }

    static int SortingOrder(Transform t)
    {
        Canvas canvas = t.GetComponentInParent<Canvas>();
        return canvas == null ? 0 : canvas.sortingOrder;
    }

    /// <summary>
    /// A pointer reaches an object only where no disabled raycaster or blocking canvas group is above it.
    /// </summary>
    static bool Reachable(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            GraphicRaycaster raycaster = t.GetComponent<GraphicRaycaster>();
            if (raycaster != null && !raycaster.enabled) return false;
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.enabled && !group.blocksRaycasts) return false;
        }
        return true;
    }

    static void Click(GameObject go)
    {
        if (!Reachable(go))
        {
            Console.WriteLine(go.name + " does not take clicks now");
            return;
        }
        PointerEventData d = new PointerEventData(EventSystem.current);
        ExecuteEvents.Execute(go, d, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(go, d, ExecuteEvents.pointerUpHandler);
        GameObject target = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
        if (target == null || !ExecuteEvents.Execute(target, d, ExecuteEvents.pointerClickHandler))
        {
            Console.WriteLine(go.name + " has nothing to click");
        }
    }

    static void Drag(GameObject go, Vector2 delta)
    {
        GameObject target = ExecuteEvents.GetEventHandler<IDragHandler>(go);
        if (target == null || !Reachable(go))
        {
            Console.WriteLine(go.name + " cannot be dragged");
            return;
        }
        PointerEventData d = new PointerEventData(EventSystem.current);
        ExecuteEvents.Execute(target, d, ExecuteEvents.initializePotentialDrag);
        ExecuteEvents.Execute(target, d, ExecuteEvents.beginDragHandler);
        d.position += delta;
        d.delta = delta;
        d.dragging = true;
        ExecuteEvents.Execute(target, d, ExecuteEvents.dragHandler);
        Host.Step();
        ExecuteEvents.Execute(target, d, ExecuteEvents.endDragHandler);
        d.dragging = false;
    }

    static void Show()
    {
        Transform root = UIRoot();
        StringBuilder sb = new StringBuilder();
        foreach (Transform child in root) Describe(child, 0, sb);
        Console.Write(sb.ToString());
    }

    static void Describe(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        List<string> parts = new List<string>();
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
        Button button = t.GetComponent<Button>();
        if (button != null) parts.Add(button.interactable ? "[button]" : "[button, off]");
        Slider slider = t.GetComponent<Slider>();
        if (slider != null) parts.Add("[slider " + slider.value.ToString("0.###", CultureInfo.InvariantCulture) + "]");
        Toggle toggle = t.GetComponent<Toggle>();
        if (toggle != null) parts.Add(toggle.isOn ? "[on]" : "[off]");
        Image image = t.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null) parts.Add("<" + image.sprite.name + ">");
        sb.Append(' ', depth * 2).Append(t.name);
        if (parts.Count > 0) sb.Append("  ").Append(string.Join(" ", parts));
        sb.Append('\n');
        foreach (Transform child in t) Describe(child, depth + 1, sb);
    }
}
