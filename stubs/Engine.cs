// A stand-in for the Unity engine: the frame loop, the 2D physics step, destroying, copying and the
// scene switch, in the order the scripts rely on. The host drives it (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object target, float due)> doomed = new List<(Object, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // In the order the host sets by script type (Host.ExecutionOrder), then in order of creation.
        internal static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.SelectMany(o => o.components.OfType<MonoBehaviour>())
                .OrderBy(b => Host.ExecutionOrder.TryGetValue(b.GetType(), out int order) ? order : 0).ToList();

        internal static List<Collider2D> Colliders(int mask) =>
            objects.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0).ToList();

        // Calls a message by name, public or private, and logs what it throws, as Unity does; false
        // when the component has no such message.
        internal static bool Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, message)] = method;
            }
            if (method == null) return false;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Host.Errors.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour) Send(component, "Awake");
        }

        internal static void Frame()
        {
            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => b.alive && b.enabled && !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in starting)
                {
                    b.started = true;
                    // The method is only invoked, so a Start that returns IEnumerator is not run
                    // as a coroutine here, unlike Unity, which starts it.
                    Send(b, "Start");
                }
            }
            // FixedUpdate and the physics step run once a frame with deltaTime here, unlike Unity,
            // which runs them zero or more times a frame in steps of fixedDeltaTime.
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) if (b.alive && b.enabled) Send(b, "FixedUpdate");
            PhysicsStep(Time.deltaTime);
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) if (b.alive && b.enabled) Send(b, "Update");
            foreach (Animator a in objects.SelectMany(o => o.components.OfType<Animator>()).ToList()) if (a.alive && a.enabled) Animate(a);
            foreach (MonoBehaviour b in Behaviours()) Resume(b);
            Host.Rendered.Clear();
            Camera main = Camera.main;
            if (main != null)
            {
                foreach (MonoBehaviour b in main.GetComponents<MonoBehaviour>())
                {
                    RenderTexture destination = new RenderTexture();
                    if (Send(b, "OnRenderImage", new RenderTexture(), destination)) Host.Rendered.Add(destination);
                }
            }
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Host.FrameTime;
            foreach (var entry in doomed.Where(d => d.due <= Time.time).ToList())
            {
                doomed.Remove(entry);
                Remove(entry.target);
            }
            SceneManager.Switch();
            Input.down.Clear();
            Input.up.Clear();
        }

        // Plays the animator's clip on: sends each event whose time has passed to the object's scripts.
        static void Animate(Animator animator)
        {
            animator.played += Time.deltaTime;
            while (animator.playing != null && animator.sent < animator.playing.Length && animator.playing[animator.sent].time <= animator.played)
            {
                string method = animator.playing[animator.sent++].method;
                foreach (MonoBehaviour m in animator.GetComponents<MonoBehaviour>()) Send(m, method);
            }
        }

        static void Resume(MonoBehaviour b)
        {
            foreach (IEnumerator routine in b.coroutines.ToList())
            {
                if (!b.alive) return;
                // Every yielded value except WaitForSecondsRealtime resumes on the next frame,
                // even a nested IEnumerator, unlike Unity, which waits for a nested routine to
                // finish.
                if (routine.Current is WaitForSecondsRealtime wait && Time.realtimeSinceStartup < wait.until) continue;
                if (!routine.MoveNext()) b.coroutines.Remove(routine);
            }
        }

        static void PhysicsStep(float dt)
        {
            foreach (Rigidbody2D body in objects.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                if (!body.isKinematic) body.velocity = body.velocity + Physics2D.gravity * body.gravityScale * dt;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
            }
            List<Collider2D> colliders = Colliders(~0);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || Body(a) == Body(b)) continue;
                    // Every touching pair is reported, unlike Unity, which sends nothing unless
                    // one collider has a Rigidbody2D and, by default, no collision message between
                    // two kinematic or static ones.
                    if (Contact(a, b, out _)) now.Add((a, b));
                }
            }
            foreach (var pair in now) Message(pair, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.alive && p.Item2.alive)) Message(pair, "Exit");
            touching = now;
            // A dynamic body left inside a solid collider with no dynamic body is put back out.
            foreach (var (a, b) in now)
            {
                if (a.isTrigger || b.isTrigger) continue;
                // Two dynamic bodies are never pushed apart here, unlike Unity, which resolves
                // their overlap too.
                if (Dynamic(a) && !Dynamic(b)) PushOut(a, b);
                else if (Dynamic(b) && !Dynamic(a)) PushOut(b, a);
            }
        }

        // A collider belongs to the body on its object or on the nearest parent that has one.
        static Rigidbody2D Body(Collider2D c) => c.gameObject.GetComponentInParent<Rigidbody2D>();

        static bool Dynamic(Collider2D c) => Body(c) is Rigidbody2D body && !body.isKinematic;

        static void PushOut(Collider2D a, Collider2D b)
        {
            if (!Contact(a, b, out Vector2 push) || push.magnitude == 0f) return;
            Rigidbody2D body = Body(a);
            body.transform.position = body.transform.position + (Vector3)push;
            Vector2 normal = push / push.magnitude;
            float into = Vector2.Dot(body.velocity, normal);
            if (into < 0) body.velocity = body.velocity - normal * into;
        }

        static void Message((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                object argument = trigger ? other : new Collision2D { collider = other };
                // Only scripts on the collider's own object hear it, unlike Unity, which also
                // tells the scripts on the Rigidbody2D's object when the collider sits on a child.
                foreach (MonoBehaviour m in self.gameObject.GetComponents<MonoBehaviour>())
                {
                    Send(m, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", argument);
                }
            }
        }

        // Whether a touches b, and the shortest move that puts a out of b.
        static bool Contact(Collider2D a, Collider2D b, out Vector2 push)
        {
            if (a is CircleCollider2D circle)
            {
                Vector2 c = circle.center;
                float r = circle.radius;
                Vector2 gap = c - b.Nearest(c, out bool inside);
                if (!inside)
                {
                    push = gap.magnitude > 0 ? gap / gap.magnitude * (r - gap.magnitude) : default;
                    return gap.magnitude <= r;
                }
                if (b is CircleCollider2D other)
                {
                    gap = c - other.center;
                    push = (gap.magnitude > 0 ? gap / gap.magnitude : Vector2.up) * (r + other.radius - gap.magnitude);
                    return true;
                }
                BoxCollider2D box = (BoxCollider2D)b;
                Vector2 bc = box.center;
                float left = c.x - bc.x + box.size.x / 2, right = bc.x + box.size.x / 2 - c.x;
                float down = c.y - bc.y + box.size.y / 2, up = bc.y + box.size.y / 2 - c.y;
                float least = Math.Min(Math.Min(left, right), Math.Min(down, up));
                push = least == up ? new Vector2(0, up + r) : least == down ? new Vector2(0, -down - r)
                    : least == right ? new Vector2(right + r, 0) : new Vector2(-left - r, 0);
                return true;
            }
            if (b is CircleCollider2D)
            {
                bool touches = Contact(b, a, out push);
                push = push * -1f;
                return touches;
            }
            BoxCollider2D ba = (BoxCollider2D)a, bb = (BoxCollider2D)b;
            Vector2 d = a.center - b.center;
            float px = (ba.size.x + bb.size.x) / 2 - Math.Abs(d.x), py = (ba.size.y + bb.size.y) / 2 - Math.Abs(d.y);
            push = px < py ? new Vector2(d.x < 0 ? -px : px, 0) : new Vector2(0, d.y < 0 ? -py : py);
            return px >= 0 && py >= 0;
        }

        internal static void Destroy(Object target, float t)
        {
            if (t <= 0f) doomed.Add((target, float.NegativeInfinity));
            else doomed.Add((target, Time.time + t));
        }

        /// <summary>
        /// No OnDestroy is sent, unlike Unity, and removal comes after rendering, where Unity
        /// destroys after the update loop but before rendering.
        /// </summary>
        internal static void Remove(Object target)
        {
            if (target is Component component && !(target is Transform))
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            Gone(gameObject);
        }

        static void Gone(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Component c in gameObject.components) c.destroyed = true;
            foreach (Transform child in gameObject.transform.children) Gone(child.gameObject);
        }

        internal static void Keep(Object target)
        {
            Transform t = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }

        internal static void MakePrefab(GameObject gameObject)
        {
            gameObject.isPrefab = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children) MakePrefab(child.gameObject);
        }

        // Destroys every object not kept by DontDestroyOnLoad, for a scene switch.
        internal static void Unload()
        {
            foreach (GameObject o in objects.ToList())
            {
                Transform root = o.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.kept && !o.destroyed) Remove(root.gameObject);
            }
            doomed.RemoveAll(d => !d.target);
            touching.Clear();
        }

        internal static void Clear()
        {
            foreach (GameObject o in objects.ToList()) Gone(o);
            doomed.Clear();
            touching.Clear();
        }

        // Copies the object with its children and components, and points every field that referred to
        // a part of the original at the copy's own part.
        internal static Dictionary<Object, Object> Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(original, null, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component source && !(source is Transform)) CopyFields(source, pair.Value, map);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object part in map.Values.ToList()) if (part is Component c) Awake(c);
            return map;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name, unlike Unity, which adds "(Clone)" to the name of
            // the copied root.
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component part = (Component)Activator.CreateInstance(c.GetType(), true);
                part.gameObject = copy;
                copy.components.Add(part);
                map[c] = part;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Scripts' public fields and the engine's own state; NonSerialized stays behind.
                    if (field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || type.Assembly == typeof(Object).Assembly)) continue;
                    // Unlike Unity, a script's private SerializeField fields keep their defaults,
                    // and any other reference, such as a list, leaves the copy sharing the
                    // original's instance; only arrays are cloned.
                    object value = field.GetValue(source);
                    if (value is Array array)
                    {
                        array = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++) array.SetValue(Mapped(array.GetValue(i), map), i);
                        value = array;
                    }
                    field.SetValue(copy, Mapped(value, map));
                }
            }
        }

        static object Mapped(object value, Dictionary<Object, Object> map) =>
            value is Object o && map.TryGetValue(o, out Object part) ? part : value;
    }
}
