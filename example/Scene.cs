using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Host example: builds a scene from code the way the engine loads one from a scene file. Roots are
/// built inactive, their fields set as the inspector would set them, then Activate() turns them on.
/// </summary>
public static class Scene
{
    public static readonly List<GameObject> Roots = new List<GameObject>();

    public static GameObject Root(string name)
    {
        var root = new GameObject(name, typeof(RectTransform));
        root.SetActive(false);
        Roots.Add(root);
        return root;
    }

    public static void Activate()
    {
        foreach (GameObject root in Roots.ToArray())
            root.SetActive(true);
    }

    public static GameObject Add(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component => Add(parent, name, active).AddComponent<T>();

    public static Text Text(GameObject parent, string name) => Add<Text>(parent, name);

    /// <summary>A button wired in the scene to a handler.</summary>
    public static Button Button(GameObject parent, string name, UnityAction onClick)
    {
        var button = Add<Button>(parent, name);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>Missing art: a blank sprite with that name.</summary>
    public static Sprite Sprite(string name) => new Sprite { name = name };

    /// <summary>
    /// The object at PATH: its first part names an object anywhere in the scene, the rest is a path
    /// below it, such as "RewardPopup/OK".
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        Transform found = Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).FirstOrDefault(t => t.name == parts[0]);
        if (found != null && parts.Length > 1)
            found = found.Find(parts[1]);
        return found?.gameObject;
    }
}
