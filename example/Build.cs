using System;
using UnityEngine;
using UnityEngine.UI;

// Small helpers the scene builders use to make objects the way Unity's inspector would.
public static class Build
{
    public static readonly Sprite Blank = new Sprite();

    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    // An object with a blank sprite (missing art is a blank placeholder).
    public static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = Obj(name, parent, x, y, z);
        go.AddComponent<SpriteRenderer>().sprite = Blank;
        return go;
    }

    // A world-space button as the scripts raycast it: sprite, box collider and tag.
    public static GameObject Button(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Button")
    {
        GameObject go = Sprite(name, parent, x, y, z);
        go.AddComponent<BoxCollider2D>();
        go.tag = tag;
        return go;
    }

    public static TextMesh Text(string name, GameObject parent = null, float x = 0, float y = 0, string text = "")
    {
        TextMesh t = Obj(name, parent, x, y).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    // A UI button whose onClick the host wires as Unity's inspector would.
    public static Button UiButton(string name, GameObject parent = null, Action onClick = null, float x = 0, float y = 0)
    {
        Button b = Obj(name, parent, x, y).AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }

    public static Camera Camera(float x = 0, float y = 0)
    {
        GameObject go = Obj("Main Camera", null, x, y, -10);
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    public static GameObject Prefab(GameObject go)
    {
        return Engine.MakePrefab(go);
    }
}
