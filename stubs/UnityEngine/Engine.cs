// Stand-in for the Unity engine's runtime: the frame loop at a fixed 0.02 s step, messages by name, coroutines,
// invokes, Instantiate, Destroy, scene loading and the plain box physics. Unity can't be had here; the start
// (example/) plays the editor's part through the public members: Reset, AddScene, AddPrefab, Load, Frame, Key, Mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        internal static List<GameObject> world = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invoke> invokes = new List<Invoke>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static Scene active;
        internal static double now;
        internal static int frame;
        static List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static List<(string name, Action build)> scenes = new List<(string, Action)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int pendingScene = -1;
        static bool building;

        internal class Invoke
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double next;
            internal float rate;
        }

        public static void Reset()
        {
            foreach (GameObject go in world)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            world.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
            prefabs.Clear();
            scenes.Clear();
            Input.held.Clear();
            Input.pressed.Clear();
            now = 0;
            frame = 0;
            pendingScene = -1;
            building = true; // until the first scene is built: the prefabs built before it never wake
            SceneManager.Forget();
        }

        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        public static void AddPrefab(GameObject prefab, string path = null)
        {
            world.RemoveAll(go => go.transform.root == prefab.transform);
            if (path != null)
            {
                prefabs[path] = prefab;
            }
        }

        public static void Load(string name)
        {
            LoadNow(scenes.FindIndex(s => s.name == name));
        }

        public static void Key(KeyCode key, bool held)
        {
            if (held && Input.held.Add(key))
            {
                Input.pressed.Add(key);
            }
            else if (!held)
            {
                Input.held.Remove(key);
            }
        }

        public static void Mouse(float dx, float dy)
        {
            Input.mouseX = dx;
            Input.mouseY = dy;
            Frame();
            Input.mouseX = Input.mouseY = 0;
        }

        /// <summary>
        /// Every frame advances time by exactly step and runs FixedUpdate once, ahead of Update;
        /// Unity's frame time varies, and it may run FixedUpdate several times or not at all in a
        /// frame.
        /// </summary>
        public static void Frame()
        {
            frame++;
            now = frame * (double)step;
            Input.down = Input.pressed;
            Input.pressed = new HashSet<KeyCode>();
            WakePending();
            Starts();
            Broadcast("FixedUpdate");
            PhysicsStep();
            Starts();
            Broadcast("Update");
            foreach (Invoke i in invokes.ToArray())
            {
                if (i.owner.destroyed)
                {
                    invokes.Remove(i);
                }
                else if (now >= i.next - 1e-6 && invokes.Contains(i))
                {
                    i.next += i.rate;
                    Call(i.owner, i.name, null);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && !c.owner.destroyed && (c.wake > 0 ? now >= c.wake - 1e-6 : frame > c.frame))
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            Broadcast("LateUpdate");
            foreach (var d in doomed.ToArray())
            {
                if (d.at <= now + 1e-6)
                {
                    doomed.Remove(d);
                    Kill(d.obj);
                }
            }
            if (pendingScene >= 0)
            {
                LoadNow(pendingScene);
            }
        }

        internal static void RequestLoad(int index)
        {
            pendingScene = index;
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.name == name);
        }

        static void LoadNow(int index)
        {
            pendingScene = -1;
            foreach (GameObject go in world.ToArray())
            {
                if (go.transform.parent == null && !go.keep)
                {
                    Kill(go);
                }
            }
            active = new Scene { name = scenes[index].name, buildIndex = index };
            building = true;
            scenes[index].build();
            building = false;
            WakePending();
            SceneManager.Loaded(active);
        }

        public static List<GameObject> Live()
        {
            return world.FindAll(go => go.activeInHierarchy);
        }

        static void WakePending()
        {
            foreach (GameObject go in world.ToArray())
            {
                if (!building && !go.awake && !go.destroyed && go.activeInHierarchy)
                {
                    go.awake = true;
                    go.components.ToArray().ForEach(c => { if (c is MonoBehaviour mb) Wake(mb); });
                }
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            Call(mb, "Awake", null);
            if (mb.enabled && !mb.destroyed)
            {
                Call(mb, "OnEnable", null);
            }
        }

        internal static void Toggle(GameObject go, bool on)
        {
            if (!go.awake)
            {
                WakePending();
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled)
                {
                    Call(mb, on ? "OnEnable" : "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active)
                {
                    Toggle(child.gameObject, on);
                }
            }
        }

        static void Starts()
        {
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.enabled && !mb.started && !mb.destroyed && go.awake)
                    {
                        mb.started = true;
                        Call(mb, "Start", null);
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.enabled && mb.started && !mb.destroyed && go.activeInHierarchy)
                    {
                        Call(mb, message, null);
                    }
                }
            }
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && go.activeInHierarchy)
                {
                    Call(mb, message, new[] { arg });
                }
            }
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        internal static object Call(MonoBehaviour mb, string name, object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name);
            try
            {
                return m?.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            if (!more)
            {
                c.done = true;
            }
            else if (c.routine.Current is WaitForSeconds w)
            {
                c.wake = now + w.seconds;
            }
            else
            {
                // Any other yielded value, a nested coroutine included, resumes on the next frame;
                // Unity would wait until a yielded coroutine finishes.
                c.wake = 0;
                c.frame = frame;
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            doomed.Add((obj, now + t));
        }

        internal static void Kill(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.children.ToArray().ForEach(t => Kill(t.gameObject));
                go.components.ToArray().ForEach(c => Kill(c));
                go.transform.Attach(null);
                go.destroyed = true;
                world.Remove(go);
                return;
            }
            Component component = (Component)obj;
            if (component is MonoBehaviour mb && mb.gameObject.awake)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, "OnDisable", null);
                }
                Call(mb, "OnDestroy", null);
            }
            component.destroyed = true;
            if (!(component is Transform))
            {
                component.gameObject.components.Remove(component);
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent = null, Vector3? position = null, Quaternion? rotation = null)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position ?? original.transform.position;
            copy.transform.rotation = rotation ?? original.transform.rotation;
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            // Only fields holding one Object or an Object[] are pointed at the copies; Unity also
            // remaps references inside serialized lists.
            foreach (Object made in map.Values)
            {
                for (Type t = made.GetType(); t != typeof(Component) && made is Component; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        object value = f.GetValue(made);
                        if (value is Object o && map.TryGetValue(o, out Object mapped))
                        {
                            f.SetValue(made, mapped);
                        }
                        else if (value is Object[] array && !(made is Transform))
                        {
                            Array fresh = (Array)array.Clone();
                            for (int i = 0; i < fresh.Length; i++)
                            {
                                if (array[i] is Object item && map.TryGetValue(item, out Object mappedItem))
                                {
                                    fresh.SetValue(mappedItem, i);
                                }
                            }
                            f.SetValue(made, fresh);
                        }
                    }
                }
            }
            WakePending();
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    Component made = c.Clone();
                    made.gameObject = copy;
                    copy.components.Add(made);
                    map[c] = made;
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            }
            return copy;
        }

        static void PhysicsStep()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Rigidbody rb)
                    {
                        rb.Integrate();
                    }
                    else if (c is Collider col)
                    {
                        colliders.Add(col);
                    }
                }
            }
            HashSet<(Collider, Collider)> current = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // A trigger pair counts only while Moved is true for either side, and it needs
                    // no Rigidbody; in Unity, one side needs a Rigidbody or CharacterController. A
                    // solid pair needs a Rigidbody and never counts a CharacterController.
                    if (a.Overlaps(b) && (trigger ? a.Moved() || b.Moved()
                        : !(a is CharacterController) && !(b is CharacterController) && (a.attachedRigidbody != null || b.attachedRigidbody != null)))
                    {
                        current.Add((a, b));
                    }
                }
            }
            foreach (var pair in touching)
            {
                if (!current.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed && (pair.Item1.isTrigger || pair.Item2.isTrigger))
                {
                    Pair(pair, "OnTriggerExit");
                }
            }
            foreach (var pair in current)
            {
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                if (!touching.Contains(pair))
                {
                    // Solid pairs get only OnCollisionEnter, each side a freshly made Collision;
                    // Unity also sends OnCollisionStay and OnCollisionExit and fills in contact
                    // data.
                    Pair(pair, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                }
                else if (trigger)
                {
                    Pair(pair, "OnTriggerStay");
                }
            }
            touching = current;
        }

        static void Pair((Collider a, Collider b) pair, string message)
        {
            bool collision = message == "OnCollisionEnter";
            if (!pair.a.destroyed && !pair.b.destroyed)
            {
                Send(pair.a.gameObject, message, collision ? new Collision() : pair.b);
            }
            if (!pair.a.destroyed && !pair.b.destroyed)
            {
                Send(pair.b.gameObject, message, collision ? new Collision() : pair.a);
            }
        }

        static void ForEach<T>(this T[] items, Action<T> action)
        {
            Array.ForEach(items, action);
        }
    }
}
