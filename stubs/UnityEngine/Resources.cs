/*
 * Stand-in for Unity's Resources folder. Load reads Resources/<path>.<ext> beside the program:
 * .json a ScriptableObject of the asked type (fields by name, then its OnEnable), .prefab a
 * GameObject template (never awake, not in the scene), .png a Texture2D or Sprite, .wav an
 * AudioClip; none found gives null. Each asset is read once.
 *
 * A prefab file has one line an object: its path under the root (`.` is the root), `!` before it
 * if it starts inactive, then its components by class name, each followed by `member=value`
 * settings: a path in the prefab binds that object or its component of the member's type (a list
 * is comma-separated), a Sprite/Texture/AudioClip takes a Resources path, `onClick=PATH:Method`
 * binds a persistent listener, and `Animator:1.0` gives the current clip's length.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static Dictionary<string, Type> componentTypes;

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            foreach (string ext in Extensions(type))
            {
                string file = Path.Combine(Root, path + ext);
                if (!File.Exists(file)) continue;
                string key = path + ext + (type == typeof(Sprite) || ext == ".json" ? ":" + type.FullName : string.Empty);
                Object asset;
                if (!assets.TryGetValue(key, out asset))
                {
                    asset = Read(file, path, ext, type);
                    assets[key] = asset;
                }
                if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)asset).GetComponent(type);
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            return null;
        }

        static string[] Extensions(Type type)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return new[] { ".json" };
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return new[] { ".prefab" };
            if (type == typeof(Sprite) || typeof(Texture).IsAssignableFrom(type)) return new[] { ".png" };
            if (type == typeof(AudioClip)) return new[] { ".wav" };
            // An untyped load tries only prefab, png and wav, so Load(path) never finds a .json
            // ScriptableObject here. Unity is different: an untyped load returns whatever asset
            // sits at the path.
            return new[] { ".prefab", ".png", ".wav" };
        }

        static Object Read(string file, string path, string ext, Type type)
        {
            switch (ext)
            {
                case ".json":
                    {
                        ScriptableObject table = (ScriptableObject)Activator.CreateInstance(type);
                        JsonConvert.PopulateObject(File.ReadAllText(file), table, Serialization.Settings);
                        table.name = Path.GetFileName(path);
                        Engine.Send(table, "OnEnable");
                        return table;
                    }
                case ".prefab":
                    return ReadPrefab(file, Path.GetFileName(path));
                case ".wav":
                    // A clip is named by its whole Resources path, such as Sound/fever_1, and the
                    // sprite and texture below are named the same way. Unity is different: it
                    // names a loaded asset by its file name alone, as fever_1.
                    return new AudioClip { name = path };
                default:
                    return type == typeof(Sprite) ? new Sprite { name = path } : new Texture2D { name = path };
            }
        }

        static GameObject ReadPrefab(string file, string rootName)
        {
            Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
            List<Tuple<Component, string, string>> settings = new List<Tuple<Component, string, string>>();
            foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                string[] tokens = Regex.Matches(line, "[^\\s\"]+(\"[^\"]*\")?").Select(m => m.Value).ToArray();
                string path = tokens[0].TrimStart('!');
                int slash = path.LastIndexOf('/');
                GameObject go = new GameObject(path == "." ? rootName : path.Substring(slash + 1), false, typeof(RectTransform));
                go.SetActiveQuietly(!tokens[0].StartsWith("!"));
                if (path != ".")
                {
                    Transform parent = objects[slash < 0 ? "." : path.Substring(0, slash)].transform;
                    go.transform.parentTransform = parent;
                    parent.children.Add(go.transform);
                }
                objects[path] = go;
                Component current = null;
                foreach (string token in tokens.Skip(1))
                {
                    int eq = token.IndexOf('=');
                    if (eq > 0)
                    {
                        settings.Add(Tuple.Create(current, token.Substring(0, eq), token.Substring(eq + 1).Trim('"')));
                        continue;
                    }
                    string[] parts = token.Split(':');
                    current = go.AddComponent(ComponentType(parts[0]));
                    if (parts.Length > 1) ((Animator)current).clipLength = float.Parse(parts[1], CultureInfo.InvariantCulture);
                }
            }
            foreach (Tuple<Component, string, string> s in settings) Set(s.Item1, s.Item2, s.Item3, objects);
            return objects["."];
        }

        static Type ComponentType(string name)
        {
            if (componentTypes == null)
            {
                componentTypes = new Dictionary<string, Type>();
                foreach (Type t in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t)))
                {
                    componentTypes[t.Name] = t;
                }
            }
            return componentTypes[name];
        }

        static void Set(Component component, string member, string value, Dictionary<string, GameObject> objects)
        {
            Type type = component.GetType();
            FieldInfo field = Serialization.Fields(type).FirstOrDefault(f => f.Name == member);
            PropertyInfo property = field != null ? null : type.GetProperty(member);
            Type memberType = field != null ? field.FieldType : property.PropertyType;
            if (typeof(UnityEventBase).IsAssignableFrom(memberType))
            {
                string[] call = value.Split(':');
                MonoBehaviour target = objects[call[0]].components.OfType<MonoBehaviour>().First(b => Engine.FindMethod(b.GetType(), call[1]) != null);
                ((UnityEventBase)(field != null ? field.GetValue(component) : property.GetValue(component))).AddPersistentListener(target, call[1]);
                return;
            }
            object converted;
            if (memberType.IsArray)
            {
                string[] items = value.Split(',');
                Array array = Array.CreateInstance(memberType.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Convert(items[i], memberType.GetElementType(), objects), i);
                converted = array;
            }
            else
            {
                converted = Convert(value, memberType, objects);
            }
            if (field != null) field.SetValue(component, converted);
            else property.SetValue(component, converted);
        }

        static object Convert(string value, Type type, Dictionary<string, GameObject> objects)
        {
            if (type == typeof(GameObject)) return objects[value];
            if (typeof(Component).IsAssignableFrom(type)) return objects[value].GetComponent(type);
            if (typeof(Object).IsAssignableFrom(type)) return Load(value, type);
            if (type.IsEnum) return Enum.Parse(type, value);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
