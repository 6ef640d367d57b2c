// Stand-in for the Unity engine: reads a blank placeholder prefab from the Resources folder. Each
// line names an object of the prefab by its path below the root ("." for the root itself), then,
// after a colon, the components it carries: "ST1_tankP_Z_2: MeshRenderer, BoxCollider". An
// AudioSource and an Animation get a blank clip and a MeshFilter a blank mesh, named after their
// object.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    internal static class Prefab
    {
        internal static GameObject Read(string file)
        {
            var root = new GameObject(Path.GetFileNameWithoutExtension(file), false);
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] parts = line.Split(':');
                Transform t = root.transform;
                if (parts[0].Trim() != ".")
                    foreach (string name in parts[0].Trim().Split('/'))
                    {
                        Transform next = t.Find(name);
                        if (next == null)
                        {
                            next = new GameObject(name, false).transform;
                            next.m_Parent = t;
                            t.m_Children.Add(next);
                        }
                        t = next;
                    }
                if (parts.Length > 1)
                    foreach (string type in parts[1].Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                    {
                        Component c = t.gameObject.AddComponent(TypeNamed(type));
                        if (c is AudioSource audio) audio.clip = new AudioClip { name = t.name };
                        if (c is MeshFilter mf) mf.sharedMesh = new Mesh { name = t.name };
                        if (c is Animation anim) anim.clip = new AnimationClip { name = t.name };
                    }
            }
            return root;
        }

        internal static Type TypeNamed(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var t in asm.GetTypes())
                    if ((t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t)) return t;
            throw new ArgumentException("No component type " + name);
        }
    }
}
