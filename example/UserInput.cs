// The user's side of the screen for the example (and the tests, which drive the game the same way): finding
// an object on the UI, clicking and dragging it as a finger does, and describing what is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class UserInput
{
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
    public static GameObject Target(string name)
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

    public static void Click(GameObject go)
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

    public static void Drag(GameObject go, Vector2 delta)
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

    public static string Show()
    {
        Transform root = UIRoot();
        StringBuilder sb = new StringBuilder();
        foreach (Transform child in root) Describe(child, 0, sb);
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            if (source.isPlaying && source.clip != null) sb.Append("playing: ").Append(source.clip.name).Append('\n');
        }
        return sb.ToString();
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
