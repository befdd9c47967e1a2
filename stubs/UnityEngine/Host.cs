// Stand-in for the Unity player's loop: scene loading, the frame order, coroutines, deferred destroys and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<Object> live = new List<Object>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static bool loading;
        static int frameCount;

        public static bool quitRequested { get; internal set; }
        public static List<string> guiLabels { get; } = new List<string>();

        // Destroys what a scene left behind and holds back life-cycle messages while a new one is built.
        public static void BeginScene()
        {
            foreach (var o in live.ToList()) o.destroyed = true;
            live.Clear();
            destroyQueue.Clear();
            keysDown.Clear();
            guiLabels.Clear();
            Time.Reset();
            quitRequested = false;
            SceneManagement.SceneManager.active = "Main";
            loading = true;
        }

        // Wakes the scene in the order its objects were made.
        public static void EndScene()
        {
            loading = false;
            foreach (var b in live.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        public static IEnumerable<Object> Objects { get { return live; } }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        // Runs a call into the scripts; what it throws is logged, as the engine does.
        public static void Run(Action call)
        {
            try { call(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.Advance(seconds);
            var all = live.OfType<MonoBehaviour>().ToList();
            foreach (var b in all.Where(Running).Where(b => !b.started).ToList())
            {
                b.started = true;
                b.Message("Start");
            }
            // FixedUpdate and LateUpdate are never sent, unlike in Unity's loop.
            foreach (var b in all.Where(b => b.started && Running(b))) b.Message("Update");
            // Pressed keys are cleared right after Update, so a coroutine resumed in this frame
            // never sees GetKeyDown true, unlike Unity, where it holds for the whole frame.
            keysDown.Clear();
            RunCoroutines(false);
            guiLabels.Clear();
            foreach (var b in all.Where(b => b.started && Running(b))) b.Message("OnGUI");
            RunCoroutines(true);
            // Destroyed objects go only after the end-of-frame coroutines have run; Unity removes
            // them right after the current Update loop, before rendering.
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        static bool Running(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in live.OfType<MonoBehaviour>().SelectMany(b => b.coroutines).ToList())
            {
                if (co.done) continue;
                object w = co.waitingOn;
                if ((w is WaitForEndOfFrame) != endOfFrame) continue;
                if (w is WaitForSeconds && Time.time < co.waitUntil) continue;
                if (frameCount < co.resumeFrame) continue;
                // Frames here take no time, so a request holds its frame until it is answered.
                if (w is WWW www) www.Wait();
                Step(co);
            }
        }

        // Runs a coroutine to its next yield.
        internal static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.owner.StopCoroutine(co);
                    return;
                }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = y;
                co.resumeFrame = frameCount + 1;
                if (y is WaitForSeconds ws) co.waitUntil = Time.time + ws.seconds;
                return;
            }
            co.owner.StopCoroutine(co);
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform c in root.transform.children.ToList())
                foreach (var g in Tree(c.gameObject)) yield return g;
        }

        // Sends Awake, OnEnable and OnDisable where a change of activity asks for them.
        internal static void Refresh(GameObject root)
        {
            if (loading) return;
            foreach (var b in Tree(root).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy)
            {
                if (b.enabledCalled) Disable(b);
                return;
            }
            if (!b.awoken) { b.awoken = true; b.Message("Awake"); }
            if (b.destroyed) return;
            if (b.enabled && !b.enabledCalled) { b.enabledCalled = true; b.Message("OnEnable"); }
            else if (!b.enabled && b.enabledCalled) Disable(b);
        }

        static void Disable(MonoBehaviour b)
        {
            b.enabledCalled = false;
            // This also runs when only the component is disabled, so its coroutines stop; Unity
            // stops them on deactivation or destruction but leaves them running when just the
            // component is disabled.
            b.StopAllCoroutines();
            b.Message("OnDisable");
        }

        static void DestroyNow(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (o is Component c && !(o is Transform)) { go.components.Remove(c); Kill(c); return; }
            if (go is null) { Kill(o); return; }
            var tree = Tree(go).ToList();
            go.transform.SetParent(null, true);
            foreach (var g in tree)
            {
                foreach (var comp in g.components) Kill(comp);
                Kill(g);
            }
        }

        static void Kill(Object o)
        {
            if (o is MonoBehaviour b && b.enabledCalled) Disable(b);
            o.destroyed = true;
            live.Remove(o);
        }

        internal static MethodInfo FindMessage(Type type, string method)
        {
            string key = type.FullName + "." + method;
            if (messages.TryGetValue(key, out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            messages[key] = found;
            return found;
        }

        // Copies a GameObject with its children and components; references inside the copy point into it.
        internal static Object Clone(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            var copy = CloneTree(source, map);
            loading = wasLoading;
            copy.name = source.name + "(Clone)";
            // Only fields that hold an Object directly are remapped, while Unity's Instantiate
            // also remaps references inside serialized arrays and lists.
            foreach (var c in map.Values.OfType<Component>())
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(c) is Object r && map.TryGetValue(r, out var mapped) && f.FieldType.IsInstanceOfType(mapped))
                        f.SetValue(c, mapped);
            Refresh(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { active = source.active, tag = source.tag };
            live.Remove(go.transform);
            go.components.Clear();
            map[source] = go;
            foreach (var c in source.components)
            {
                var cc = c.Copy();
                cc.Renew();
                if (cc is MonoBehaviour mb) { mb.awoken = mb.enabledCalled = mb.started = false; mb.coroutines = new List<Coroutine>(); }
                go.Attach(cc);
                map[c] = cc;
            }
            go.transform = (Transform)map[source.transform];
            go.transform._parent = null;
            go.transform.children = new List<Transform>();
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }
    }
}
