// Stand-in for the Unity 4 engine's player loop: the part of the engine that a host calls to load a scene, feed touches and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        public const float Gravity = -9.81f;
        // How fast a body resting on a solid loses its sliding speed, in units per second squared.
        public const float Friction = 12f;
        const float Skin = 0.02f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static string levelRequest;
        static bool loading;
        static List<Object> pending = new List<Object>();
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static HashSet<long> touching = new HashSet<long>();
        static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

        // Objects made while this is set are prefabs: they are not in the scene and never run.
        public static bool buildingAssets;

        // Called with the name of a level that a script asked for; returns false for a level it does not have.
        public static Func<string, bool> levelLoader;

        // Clears the scene, lets the build make the new one, then wakes it as a scene load does.
        public static void LoadScene(Action build)
        {
            foreach (GameObject go in objects) MarkDestroyed(go);
            objects.Clear();
            pending.Clear();
            coroutines.Clear();
            touching.Clear();
            Input.current.Clear();
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy) Wake(go);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // Each frame is one fixed step of 0.02 seconds times timeScale, not the real time
            // since the last frame as in Unity, so at timeScale 1 Run(1) gives 50 frames and one
            // second of game time.
            Time.deltaTime = Step * Time.timeScale;
            if (Time.timeScale > 0f)
            {
                Time.time += Time.deltaTime;
                // FixedUpdate and the physics step run exactly once per frame, before Update,
                // where Unity may run them several times or not at all in one frame.
                Call("FixedUpdate");
                Simulate(Time.deltaTime);
            }
            Call("Update");
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> c in coroutines.ToArray())
            {
                // The value a coroutine yields is ignored: every yield, WaitForSeconds included,
                // resumes on the next frame after Update, unlike Unity, which waits as the yield
                // instruction asks.
                if (!Live(c.Key) || !c.Value.MoveNext()) coroutines.Remove(c);
            }
            // Touches still held are all set to Stationary after each frame, so a held finger
            // never reports Moved as it can in Unity.
            Input.current.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < Input.current.Count; i++)
            {
                Touch t = Input.current[i];
                t.phase = TouchPhase.Stationary;
                Input.current[i] = t;
            }
            RemoveDestroyed();
            if (levelRequest != null)
            {
                string level = levelRequest;
                levelRequest = null;
                levelLoader(level);
            }
        }

        public static void TouchDown(Vector2 position)
        {
            Input.current.Add(new Touch { position = position, phase = TouchPhase.Began });
        }

        public static void TouchUp()
        {
            for (int i = 0; i < Input.current.Count; i++)
            {
                Touch t = Input.current[i];
                t.phase = TouchPhase.Ended;
                Input.current[i] = t;
            }
        }

        // Sends a message to every component of the object that has a method of that name taking the
        // leading arguments given, as the engine does for its own messages.
        internal static void Send(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!c.destroyed) Send(c, message, args);
            }
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            string key = c.GetType().FullName + "." + message;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                found = Array.FindAll(c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == message);
                methods[key] = found;
            }
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length > args.Length) continue;
                bool fits = true;
                for (int i = 0; i < ps.Length; i++)
                {
                    if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i])) fits = false;
                }
                if (!fits) continue;
                object[] used = new object[ps.Length];
                Array.Copy(args, used, ps.Length);
                // An exception from the called method leaves Frame at once and stops the rest of
                // that frame, whereas Unity logs it and goes on with the other scripts.
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, used, null);
                return;
            }
        }

        internal static void Add(GameObject go)
        {
            go.asset = buildingAssets;
            if (!go.asset) objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (loading || c.gameObject.asset || c is Transform || !c.gameObject.activeInHierarchy) return;
            WakeComponent(c);
        }

        internal static void Enable(GameObject go)
        {
            if (loading || go.asset) return;
            Wake(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Enable(child.gameObject);
            }
        }

        static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) WakeComponent(c);
        }

        static void WakeComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b == null || b.enabled) Send(c, "OnEnable");
        }

        internal static void Destroy(Object obj)
        {
            pending.Add(obj);
        }

        static void RemoveDestroyed()
        {
            foreach (Object obj in pending.ToArray())
            {
                GameObject go = obj as GameObject;
                if (obj is GameObject)
                {
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    MarkDestroyed(go);
                }
                else
                {
                    obj.destroyed = true;
                    ((Component)obj).gameObject.components.Remove((Component)obj);
                }
            }
            pending.Clear();
            objects.RemoveAll(go => go.destroyed);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
            return new Coroutine();
        }

        // Copies the object with its children; references that point inside the original are pointed at
        // the copy's own parts.
        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            root.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
            foreach (Object copy in map.Values)
            {
                if (copy is Component && !(copy is Transform)) Remap(copy, map);
            }
            if (root.activeInHierarchy) Enable(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject();
            go.name = source.name;
            go.tag = source.tag;
            go.layer = source.layer;
            go.active = source.active;
            Add(go);
            map[source] = go;
            foreach (Component c in source.components)
            {
                if (c.destroyed) continue;
                Component copy = (Component)c.Copy();
                copy.gameObject = go;
                MonoBehaviour b = copy as MonoBehaviour;
                if (b != null) b.awoken = b.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            go.transform = (Transform)map[source.transform];
            go.transform.Attach(parent);
            foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(copy);
                    Object target;
                    if (value is Object && map.TryGetValue((Object)value, out target))
                    {
                        f.SetValue(copy, target);
                    }
                    else if (value is Array)
                    {
                        Array array = (Array)((Array)value).Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array.GetValue(i) is Object && map.TryGetValue((Object)array.GetValue(i), out target)) array.SetValue(target, i);
                        }
                        f.SetValue(copy, array);
                    }
                }
            }
        }

        static bool Live(Component c)
        {
            Behaviour b = c as Behaviour;
            return !c.destroyed && c.gameObject.activeInHierarchy && (b == null || b.enabled);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
                }
            }
            return list;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Live(b)) Send(b, message);
            }
        }

        // Moves the bodies in short enough steps that fast ones do not pass through thin boxes.
        static void Simulate(float dt)
        {
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            List<BoxCollider2D> boxes = new List<BoxCollider2D>();
            float fastest = 0f;
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody2D)
                    {
                        bodies.Add((Rigidbody2D)c);
                        fastest = Math.Max(fastest, ((Rigidbody2D)c).velocity.magnitude);
                    }
                    else if (c is BoxCollider2D)
                    {
                        boxes.Add((BoxCollider2D)c);
                    }
                }
            }
            // Only BoxCollider2D shapes are moved and tested, with no rotation, and two bodies
            // that both have a Rigidbody2D are never pushed apart, unlike Unity's 2D physics.
            int steps = Math.Min(20, 1 + (int)(fastest * dt / 0.25f));
            float h = dt / steps;
            for (int s = 0; s < steps; s++)
            {
                foreach (Rigidbody2D body in bodies)
                {
                    if (!Live(body)) continue;
                    if (!body.isKinematic)
                    {
                        // Gravity is the fixed -9.81 times gravityScale here, where Unity takes it
                        // from the Physics2D gravity setting.
                        body.velocity.y += Gravity * body.gravityScale * h;
                        body.velocity = body.velocity * Math.Max(0f, 1f - body.drag * h);
                    }
                    body.transform.position += (Vector3)(body.velocity * h);
                }
                Contacts(boxes, h);
            }
        }

        // Sends the enter messages for boxes that start to overlap, and keeps falling bodies on the
        // static solids they meet; the contact is applied before the messages.
        static void Contacts(List<BoxCollider2D> boxes, float h)
        {
            Rigidbody2D[] owner = boxes.ConvertAll(b => b.attachedRigidbody).ToArray();
            HashSet<long> now = new HashSet<long>();
            HashSet<Rigidbody2D> resting = new HashSet<Rigidbody2D>();
            for (int i = 0; i < boxes.Count; i++)
            {
                if (owner[i] == null) continue;
                for (int j = 0; j < boxes.Count; j++)
                {
                    if (j == i || owner[j] == owner[i] || (owner[j] != null && j < i)) continue;
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (!Live(a) || !Live(b) || Physics2D.Ignores(a.gameObject.layer, b.gameObject.layer)) continue;
                    Vector2 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
                    if (aMin.x > bMax.x + Skin || bMin.x > aMax.x + Skin || aMin.y > bMax.y + Skin || bMin.y > aMax.y + Skin) continue;
                    long key = (long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id);
                    now.Add(key);
                    bool solid = !a.isTrigger && !b.isTrigger;
                    if (solid)
                    {
                        Rest(a, owner[i], b, owner[j], resting);
                        Rest(b, owner[j], a, owner[i], resting);
                    }
                    // Only the enter messages are sent; pairs that stay in contact or separate get
                    // no Stay or Exit message, which Unity would send.
                    if (touching.Contains(key)) continue;
                    if (solid)
                    {
                        Vector2 point = new Vector2((Math.Max(aMin.x, bMin.x) + Math.Min(aMax.x, bMax.x)) / 2f, (Math.Max(aMin.y, bMin.y) + Math.Min(aMax.y, bMax.y)) / 2f);
                        Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, contacts = new[] { new ContactPoint2D { point = point } } });
                        Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, contacts = new[] { new ContactPoint2D { point = point } } });
                    }
                    else
                    {
                        Send(a.gameObject, "OnTriggerEnter2D", b);
                        Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }
            foreach (Rigidbody2D body in resting)
            {
                float slow = Friction * h;
                // Sliding speed drops by Friction times the step on any solid, whatever the
                // materials, where Unity uses the colliders' friction.
                body.velocity.x = Math.Abs(body.velocity.x) <= slow ? 0f : body.velocity.x - Math.Sign(body.velocity.x) * slow;
            }
            touching = now;
        }

        // Pushes a falling body out of a static solid along the shallower side.
        static void Rest(BoxCollider2D box, Rigidbody2D body, BoxCollider2D solid, Rigidbody2D solidBody, HashSet<Rigidbody2D> resting)
        {
            if (body == null || body.isKinematic || solidBody != null) return;
            Vector2 aMin = box.Min, aMax = box.Max, bMin = solid.Min, bMax = solid.Max;
            float ox = Math.Min(aMax.x - bMin.x, bMax.x - aMin.x), oy = Math.Min(aMax.y - bMin.y, bMax.y - aMin.y);
            bool above = aMin.y + aMax.y > bMin.y + bMax.y;
            if (ox > 0f && oy > 0f && oy <= ox)
            {
                body.transform.position += new Vector3(0f, above ? bMax.y - aMin.y : bMin.y - aMax.y, 0f);
                if (above ? body.velocity.y < 0f : body.velocity.y > 0f) body.velocity.y = 0f;
            }
            else if (ox > 0f && oy > 0f)
            {
                bool right = aMin.x + aMax.x > bMin.x + bMax.x;
                body.transform.position += new Vector3(right ? bMax.x - aMin.x : bMin.x - aMax.x, 0f, 0f);
                if (right ? body.velocity.x < 0f : body.velocity.x > 0f) body.velocity.x = 0f;
                return;
            }
            if (above && ox > 0f) resting.Add(body);
        }
    }
}
