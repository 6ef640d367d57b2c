// Starts the game as Unity does: builds the scene at build index 0, the logo (a GameObject holding
// PartLogo), and runs its frames. The objects of the later scenes are Unity scene data that the
// project does not hold, so the start says which scene was asked for, lists the objects still
// alive, and ends there.
using System;
using System.Linq;
using UnityEngine;

class Program
{
    static void Main()
    {
        string asked = null;
        Host.SceneBuilder = name => asked = name;
        Host.Reset(Host.SceneNames[0]);
        new GameObject("Logo").AddComponent<PartLogo>();

        int frames = 0;
        while (asked == null && frames < 600) { Host.Frame(); frames++; }

        Console.WriteLine("Scene asked for after " + frames + " frames: " + (asked ?? "none"));
        Console.WriteLine("Objects alive: " + string.Join(", ", Host.Objects.Where(g => g.transform.parent == null).Select(g => g.name)));
    }
}
