// The scenes and prefabs of the game, built in code as the Unity editor would have laid them out:
// only the objects that the scripts look up or are wired to.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes
{
    internal static void Register()
    {
        SceneManager.Register(0, "loading", Loading);
        SceneManager.Register(1, "main", () => { });
        SceneManager.Register(2, "create_game", () => { });
        SceneManager.Register(3, "run_game", () => { });
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static Text Txt(string name, GameObject parent = null, string text = "", bool active = true)
    {
        var label = Add<Text>(Obj(name, parent, active));
        label.text = text;
        return label;
    }

    /// <summary>An object with a Button whose On Click entry calls method on its script T.</summary>
    static T Btn<T>(string name, GameObject parent, string method, bool active = true) where T : Component
    {
        var go = Obj(name, parent, active);
        var script = Add<T>(go);
        Add<Button>(go).onClick.AddPersistentListener(script, method);
        return script;
    }

    static void Loading()
    {
        var loading = Obj("Loading");
        Add<Loading_game>(loading).processBar = Add<Slider>(Obj("Progress", loading));
        var ball = Obj("Ball");
        Add<Rigidbody2D>(ball);
        Add<Ball_rotate>(ball);
    }
}
