// Plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component { }
    public class Renderer : Component { }
    public class Mesh : Object { }
    public class Sprite : Object { }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name) => this.name = name;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { name = name, gameObject = this };
            components.Add(component);
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        /// <summary>
        /// Only this object's own components are searched and includeInactive is ignored, while
        /// Unity also walks the children.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => components.OfType<T>().FirstOrDefault();
    }

    // The plainest bundle format: the path of each asset it holds, one a line.
    public class AssetBundle : Object
    {
        private string[] paths;

        public static AssetBundle LoadFromStream(Stream stream)
        {
            return new AssetBundle { paths = new StreamReader(stream).ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries) };
        }

        public Object LoadAsset(string name, Type type)
        {
            if (!paths.Contains(name))
            {
                return null;
            }
            // Each load builds a new empty asset, where Unity hands back the stored asset itself.
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = Path.GetFileNameWithoutExtension(name);
            return asset;
        }
    }

    // With no Resources folders here, Load finds assets only through its hooks.
    public static class Resources
    {
        public delegate Object orig_Load(string path, Type type);
        public delegate Object hook_Load(orig_Load orig, string path, Type type);

        public static event hook_Load LoadHook;

        public static T Load<T>(string path) where T : Object
        {
            var load = (LoadHook?.GetInvocationList() ?? new Delegate[0]).Aggregate((orig_Load)((p, t) => null), (inner, hook) => (p, t) => ((hook_Load)hook)(inner, p, t));
            return load(path, typeof(T)) as T;
        }
    }
}
