using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh on the engine stand-in: an empty scene, its own saved
// preferences, and the log collected.
public abstract class EngineTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "tankgame-test-" + Guid.NewGuid() + ".prefs");

    static readonly MethodInfo s_Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly Dictionary<FieldInfo, object> s_Initial = typeof(PartLogo).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => Copy(f.GetValue(null)));

    static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        return value == null || value is string || value is Delegate || value.GetType().IsValueType ? value : s_Clone.Invoke(value, null);
    }

    protected EngineTest()
    {
        // The game keeps its state in statics: their first values come back, as at a new start.
        foreach (var initial in s_Initial) initial.Key.SetValue(null, Copy(initial.Value));
        Host.Reset("test");
        Screen.width = 960;
        Screen.height = 540;
        Application.systemLanguage = SystemLanguage.Japanese;
        Application.platform = RuntimePlatform.Android;
        Host.SceneBuilder = null;
        PlayerPrefs.FilePath = m_Prefs;
        Debug.Logged = Log.Add;
    }

    protected static GameObject Put(string name, params Type[] components)
    {
        var g = new GameObject(name);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    // The GUI camera: orthographic, looking at the origin, one world unit a pixel unless given
    // another half-height.
    protected static Camera GuiCamera(string name = "GUI_Camera", float? halfHeight = null)
    {
        Camera gui = Put(name, typeof(Camera)).GetComponent<Camera>();
        gui.orthographic = true;
        gui.orthographicSize = halfHeight ?? Screen.height / 2f;
        gui.transform.position = new Vector3(0, 0, -100);
        return gui;
    }

    // A menu button: a visible 80 x 80 box that taps through the GUI camera hit.
    protected static GameObject Button(string name, float x, float y)
    {
        GameObject g = Put(name, typeof(MeshRenderer), typeof(BoxCollider));
        g.transform.position = new Vector3(x, y, 0);
        g.GetComponent<BoxCollider>().size = new Vector3(80, 80, 1);
        return g;
    }

    public void Dispose()
    {
        Debug.Logged = Console.WriteLine;
        File.Delete(m_Prefs);
    }
}
