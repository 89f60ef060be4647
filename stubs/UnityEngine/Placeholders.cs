// Stand-in for the scene file and its art: a serialized field of an engine type that a scene
// builder left null gets a blank placeholder (a new GameObject named after the field carrying
// that component, or a blank asset). A null field of one of the game's own
// script types is linked, as the scene file would, to that script on the object or its children,
// else (outside prefabs) to the one the same scene built; an array of them takes all of those.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Placeholders
    {
        static readonly Dictionary<GameObject, GameObject> owners = new Dictionary<GameObject, GameObject>();

        // A placeholder lives as long as the object whose field it fills.
        internal static bool KeptWith(GameObject go)
        {
            if (!owners.TryGetValue(go, out GameObject owner)) return false;
            GameObject root = owner.transform.root.gameObject;
            return !root.destroyed && (root.persistent || KeptWith(root));
        }

        internal static void Fill(Component c, List<Component> batch)
        {
            if (c is Transform || c.destroyed) return;
            Assembly engine = typeof(Engine).Assembly;
            for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly) continue;
                    Type ft = f.FieldType;
                    if (IsEngineObject(ft))
                    {
                        if (f.GetValue(c) is Object o && !ReferenceEquals(o, null)) continue;
                        f.SetValue(c, Blank(ft, f.Name, c.gameObject));
                    }
                    else if (IsScript(ft))
                    {
                        if (f.GetValue(c) is Object o && !ReferenceEquals(o, null)) continue;
                        f.SetValue(c, Link(ft, c, batch));
                    }
                    else if (ft.IsArray && IsScript(ft.GetElementType()) && f.GetValue(c) == null)
                    {
                        List<Component> found = batch.FindAll(b => ft.GetElementType().IsInstanceOfType(b) && !b.destroyed);
                        Array a = Array.CreateInstance(ft.GetElementType(), found.Count);
                        for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
                        f.SetValue(c, a);
                    }
                    else if (ft.IsArray && IsEngineObject(ft.GetElementType()))
                    {
                        Array a = (Array)f.GetValue(c);
                        if (a == null) { a = Array.CreateInstance(ft.GetElementType(), Engine.PlaceholderArrayLength(f)); f.SetValue(c, a); }
                        for (int i = 0; i < a.Length; i++)
                            if (ReferenceEquals(a.GetValue(i), null)) a.SetValue(Blank(ft.GetElementType(), f.Name + i, c.gameObject), i);
                    }
                }
        }

        static bool IsScript(Type t) => typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Engine).Assembly;

        static Object Link(Type t, Component c, List<Component> batch)
        {
            foreach (Transform tr in Transform.Walk(c.transform))
                if (tr.gameObject.GetComponent(t) is Component own) return own;
            if (c.transform.root.gameObject.isPrefab) return null;
            return batch.Find(b => t.IsInstanceOfType(b) && !b.destroyed && !b.transform.root.gameObject.isPrefab);
        }

        static bool IsEngineObject(Type t) => typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Engine).Assembly;

        static Object Blank(Type t, string name, GameObject owner)
        {
            if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
            {
                GameObject go = new GameObject(name);
                owners[go] = owner;
                if (t == typeof(GameObject)) return go;
                if (t == typeof(Transform)) return go.transform;
                if (t.IsAbstract) t = t == typeof(Collider) ? typeof(BoxCollider) : t;
                Component comp = go.AddComponent(t);
                return comp;
            }
            Object asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }
    }
}
