/*
 * Stand-in for the Unity player loop: the scene's root objects, the order of script messages
 * (Awake and OnEnable when an object first becomes active, Start before its first Update, then
 * Update, coroutines, and destruction at the end of the frame), Instantiate with references
 * remapped into the clone, and the log of exceptions that Unity would print and step over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<int, Action>> scheduled = new List<KeyValuePair<int, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<Exception> exceptions = new List<Exception>();
        internal static bool loading;
        internal static bool quitRequested;
        internal static string sceneName = string.Empty;

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return roots.ToList().SelectMany(r => r.Subtree());
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        // Runs a piece of game code; an exception is logged and stepped over, as Unity does.
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                exceptions.Add(e);
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                }
                methods[key] = method;
            }
            return method;
        }

        // Sends a message to one object, if its class has that method.
        internal static void Send(object target, string message, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), message);
            if (method != null) Guard(() => method.Invoke(target, method.GetParameters().Length == 0 ? null : args));
        }

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken)) Send(b, message, args);
        }

        internal static void Wake(Component component)
        {
            if (loading) return;
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null && !script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
                if (script.enabled && script.gameObject.activeInHierarchy) Send(script, "OnEnable");
            }
            else if (script == null && component is Behaviour behaviour && behaviour.enabled)
            {
                component.Awoken();
            }
        }

        // Makes a change to an object's activity and sends Awake/OnEnable or OnDisable to what it
        // woke or put to sleep; put to sleep, a script's coroutines stop.
        internal static void ChangeActivity(GameObject root, Action change)
        {
            List<GameObject> before = root.Subtree().Where(g => g.activeInHierarchy).ToList();
            change();
            if (loading) return;
            List<GameObject> after = root.Subtree().Where(g => g.activeInHierarchy).ToList();
            foreach (GameObject g in before.Except(after))
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                {
                    foreach (Coroutine c in coroutines.Where(c => c.owner == b)) c.done = true;
                    if (b.enabled) Send(b, "OnDisable");
                }
            }
            foreach (GameObject g in after.Except(before))
            {
                Activate(g);
            }
        }

        static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToList())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awoken)
                {
                    if (b.enabled) Send(b, "OnEnable");
                }
                else
                {
                    Wake(c);
                }
            }
        }

        internal static void BeginLoad(string name)
        {
            loading = true;
            sceneName = name;
        }

        // Ends a scene load: every active object is woken, then the scene events go out.
        internal static void EndLoad()
        {
            loading = false;
            foreach (GameObject g in SceneObjects().Where(g => g.activeInHierarchy).ToList()) Activate(g);
            Scene scene = SceneManager.GetActiveScene();
            SceneManager.RaiseLoaded(scene);
        }

        // Destroys the whole scene at once and clears the frame state, for a fresh start.
        internal static void Unload()
        {
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            roots.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            scheduled.Clear();
            quitRequested = false;
            exceptions.Clear();
            Debug.lines.Clear();
            Time.Reset();
            Input.Release();
            SceneManager.RaiseUnloaded(SceneManager.GetActiveScene());
        }

        internal static void Quit()
        {
            if (quitRequested) return;
            quitRequested = true;
            SendToAll("OnApplicationQuit");
        }

        internal static void Schedule(int frames, Action action)
        {
            scheduled.Add(new KeyValuePair<int, Action>(Time.frameCount + frames, action));
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            List<Component> parts = go != null ? go.Subtree().SelectMany(g => g.components).ToList() : new List<Component> { (Component)obj };
            // Only OnDestroy is sent. Unity first sends OnDisable to each enabled script on an
            // active object it is destroying.
            foreach (MonoBehaviour b in parts.OfType<MonoBehaviour>().Where(b => b.awoken))
            {
                foreach (Coroutine c in coroutines.Where(c => c.owner == b)) c.done = true;
                Send(b, "OnDestroy");
            }
            if (go != null)
            {
                Transform parent = go.transform.parent;
                if (parent != null) parent.children.Remove(go.transform);
                else roots.Remove(go);
                foreach (GameObject g in go.Subtree().ToList()) g.destroyed = true;
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            foreach (Component c in parts) c.destroyed = true;
        }

        // One frame of the player loop.
        internal static void Frame(float deltaTime)
        {
            // Only Start and Update are sent to scripts. Unity's player loop also sends
            // FixedUpdate and LateUpdate, which no frame here calls, so code in those methods
            // never runs.
            Time.Advance(deltaTime);
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.awoken && b.isActiveAndEnabled))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.isActiveAndEnabled))
            {
                if (!b.destroyed && b.isActiveAndEnabled) Send(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToList().Where(c => !c.done))
            {
                if (!c.done && c.Ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            foreach (KeyValuePair<int, Action> job in scheduled.Where(j => j.Key <= Time.frameCount).ToList())
            {
                scheduled.Remove(job);
                Guard(job.Value);
            }
            foreach (KeyValuePair<Object, float> request in pendingDestroys.Where(p => p.Value <= Time.time).ToList())
            {
                pendingDestroys.Remove(request);
                DestroyNow(request.Key);
            }
            Input.Release();
        }

        // Clones an object's whole hierarchy into the scene; fields that point into the cloned
        // hierarchy point at the clones, as in Unity.
        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
            {
                foreach (FieldInfo field in Serialization.Fields(pair.Key.GetType()))
                {
                    field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), map));
                }
            }
            copy.name = source.name + "(Clone)";
            ChangeActivity(copy, () =>
            {
                foreach (GameObject g in copy.Subtree()) g.inScene = true;
                roots.Add(copy);
            });
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false, source.transform.GetType());
            copy.SetActiveQuietly(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(c.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (obj is not null) return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            UnityEventBase unityEvent = value as UnityEventBase;
            if (unityEvent != null) return unityEvent.CloneInto(target => (Object)CopyValue(target, map));
            return value;
        }
    }

    // Which fields Unity serializes: public ones and private ones marked [SerializeField].
    internal static class Serialization
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new FieldResolver() };

        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Fields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public readonly field passes this test, so it is serialized here and
                    // copied by Instantiate; Unity does not serialize readonly fields.
                    if ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
            }
        }
    }
}
