// The host's part of Unity's editor: makes scene objects, wires inspector fields, and wakes the
// scene once it is built, as loading a scene does.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneKit
{
    /// <summary>
    /// Holds every Root made since the last WakeScene, which activates and then empties it.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Points at a Data folder beside the running program.
    /// </summary>
    public static string DataFolder = Path.Combine(AppContext.BaseDirectory, "Data");

    //Built asleep: nothing wakes before the whole scene is wired
    public static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays false keeps the new object's local transform as created.
        go.transform.SetParent(parent.transform, false);
        // A child left active still stays inactive in the hierarchy until its root is woken.
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    public static Text Label(GameObject parent, string name, string text = "")
    {
        Text label = Add<Text>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The object is named by the text and gets a Label child with that same text, which is what
    /// Host's press command matches; a listener is added only when one is given.
    /// </summary>
    public static Button Button(GameObject parent, string text, UnityAction onClick)
    {
        GameObject go = Child(parent, text);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        Label(go, "Label", text);
        if (onClick != null) button.onClick.AddPersistentListener(onClick);
        return button;
    }

    public static ScrollRect Scroll(GameObject parent, string name)
    {
        return Add<ScrollRect>(parent, name);
    }

    /// <summary>
    /// Sets a public instance field by name through reflection; when the name is unknown, GetField
    /// returns null and the SetValue call throws.
    /// </summary>
    public static void Wire(object target, string field, object value)
    {
        target.GetType().GetField(field).SetValue(target, value);
    }

    public static AudioClip Clip(string name)
    {
        return new AudioClip(name);
    }

    /// <summary>
    /// One root carries the manager and the AudioListener, with four AudioSource children and clips
    /// made by name.
    /// </summary>
    public static mSoundManager Sound()
    {
        GameObject go = Root("Sound");
        mSoundManager sound = go.AddComponent<mSoundManager>();
        sound._Background_1 = Add<AudioSource>(go, "Background_1");
        sound._Background_2 = Add<AudioSource>(go, "Background_2");
        sound._SFX_Source = Add<AudioSource>(go, "SFX");
        sound._Goalie_Source = Add<AudioSource>(go, "Goalie");
        sound._Main_Menu_Theme = Clip("Main_Menu_Theme");
        sound._Crowd_Loop = Clip("Crowd_Loop");
        sound._Crowd_Miss = Clip("Crowd_Miss");
        sound._Crowd_Score.Add(Clip("Crowd_Score"));
        sound._Crowd_Chanting.Add(Clip("Crowd_Chant"));
        sound._Check_Sfx.Add(Clip("Check"));
        sound._Face_Off_Chants.Add(Clip("Face_Off_Chant"));
        sound._Net_Hits.Add(Clip("Net_Hit"));
        sound._Pass_Sfx = Clip("Pass");
        sound._Shot_Sfx = Clip("Shot");
        sound._Hit_Goal_Sfx = Clip("Hit_Goal");
        sound._Hit_Goal_Frame_Sfx = Clip("Hit_Goal_Frame");
        sound._Poke_Sfx = Clip("Poke");
        sound._Goalie_Side_Left = Clip("Goalie_Side_Left");
        sound._Goalie_Side_Right = Clip("Goalie_Side_Right");
        sound._Goalie_Top_Left = Clip("Goalie_Top_Left");
        sound._Goalie_Top_Right = Clip("Goalie_Top_Right");
        sound._Goalie_Top_Center = Clip("Goalie_Top_Center");
        sound._Goalie_X = Clip("Goalie_X");
        sound._Audio_Listner = go.AddComponent<AudioListener>();
        return sound;
    }

    public static void Camera()
    {
        Root("Main Camera").AddComponent<Camera>();
    }

    //Wakes every root of the scene in the order they were made
    public static void WakeScene()
    {
        // Iterating a ToArray copy lets the list be changed during activation without breaking the
        // foreach.
        foreach (GameObject root in roots.ToArray()) root.SetActive(true);
        roots.Clear();
    }
}
