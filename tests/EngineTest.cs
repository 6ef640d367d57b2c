using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh on the engine stand-in: an empty scene, its own saved
// preferences, and the log collected.
public abstract class EngineTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "tankgame-test-" + Guid.NewGuid() + ".prefs");

    protected EngineTest()
    {
        Host.Reset("test");
        Host.SceneBuilder = null;
        PlayerPrefs.FilePath = m_Prefs;
        Debug.Logged = Log.Add;
    }

    public void Dispose()
    {
        Debug.Logged = Console.WriteLine;
        File.Delete(m_Prefs);
    }
}
