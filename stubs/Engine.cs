// Stand-in for Unity, not the engine: the frame loop, plain 2D physics, and the host's calls
// (register scene builders, boot a scene, run a frame, keys and mouse, the scene's roots, Quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float ScreenWidth = 1280, ScreenHeight = 720;

        internal static readonly List<GameObject> roots = new();
        internal static readonly HashSet<KeyCode> held = new(), down = new(), up = new();
        internal static double time, unscaledTime;
        static readonly Dictionary<string, Action> builders = new();
        static readonly List<Routine> routines = new();
        static readonly List<(GameObject target, double time)> destroys = new();
        static Dictionary<(int, int), Contact> contacts = new();
        static string sceneToLoad;
        static bool building;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double time;
        }

        record struct Contact(Collider2D A, Collider2D B, int AttachmentA, int AttachmentB);

        public static bool QuitCalled { get; internal set; }
        public static string SceneName { get; private set; }
        public static IReadOnlyList<GameObject> Roots => roots;

        public static void Register(string scene, Action builder) => builders[scene] = builder;

        // A prefab is made by the host outside the scene: it never runs, only its copies do.
        public static GameObject Prefab(GameObject prefab)
        {
            roots.Remove(prefab);
            return prefab;
        }

        // Starts the engine afresh with this scene.
        public static void Boot(string scene)
        {
            Time.frameCount = 0;
            Time.timeScale = 1;
            time = unscaledTime = 0;
            held.Clear();
            down.Clear();
            up.Clear();
            Input.mousePosition = new Vector3(ScreenWidth / 2, ScreenHeight / 2);
            Cursor.visible = true;
            QuitCalled = false;
            Load(scene);
        }

        public static void Press(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        public static void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y);

        // One frame of 1/60 s: Start, physics, Update, coroutines, due destroys, a requested load, input edges.
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            unscaledTime += 1 / 60.0;
            foreach (var behaviour in Behaviours())
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            if (Time.deltaTime > 0) Physics();
            foreach (var behaviour in Behaviours())
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) behaviour.Send("Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.owner.gameObject.destroyed || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (Time.frameCount >= routine.frame && time >= routine.time - 1e-6) Step(routine);
            }
            foreach (var due in destroys.Where(d => d.time <= time + 1e-6).ToList())
            {
                destroys.Remove(due);
                Remove(due.target);
            }
            if (sceneToLoad != null) Load(sceneToLoad);
            down.Clear();
            up.Clear();
        }

        internal static IEnumerable<GameObject> Live() => roots.ToList().SelectMany(root => root.Tree(true));

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static List<BoxCollider2D> Colliders() => Live().SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList();

        // Awake for the behaviours of an active object in the scene that have not had it.
        internal static void Wake(GameObject target)
        {
            var root = target.transform;
            while (root.parent != null) root = root.parent;
            if (building || !target.activeInHierarchy || !roots.Contains(root.gameObject)) return;
            foreach (var behaviour in target.Tree(true).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Send("Awake");
                }
        }

        internal static void LoadLater(string scene) => sceneToLoad = scene;

        static void Load(string scene)
        {
            foreach (var g in roots.SelectMany(root => root.Tree())) g.destroyed = true;
            roots.Clear();
            contacts.Clear();
            routines.Clear();
            destroys.Clear();
            sceneToLoad = null;
            SceneName = scene;
            building = true;
            builders[scene]();
            building = false;
            foreach (var root in roots.ToList()) Wake(root);
        }

        internal static void Destroy(GameObject target, float delay) => destroys.Add((target, time + delay));

        static void Remove(GameObject target)
        {
            if (target.destroyed) return;
            foreach (var g in target.Tree()) g.destroyed = true;
            if (target.transform.parent == null) roots.Remove(target);
            else target.transform.parent.children.Remove(target.transform);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        // Runs to the next yield: null resumes next frame, WaitForSeconds after that many scaled seconds.
        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = Time.frameCount + 1;
            routine.time = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        // Bodies move by their velocity; then trigger contacts between overlapping boxes, one a trigger.
        static void Physics()
        {
            foreach (var body in Live().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            var colliders = Colliders().OrderBy(c => c.id).ToList();
            var now = new Dictionary<(int, int), Contact>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && Overlap(a.bounds, b.bounds))
                        now[(a.id, b.id)] = new Contact(a, b, a.attachment, b.attachment);
                }
            foreach (var (key, contact) in contacts)
                if (!now.TryGetValue(key, out var current) || current != contact) Tell(contact, "OnTriggerExit2D");
            foreach (var (key, contact) in now)
            {
                if (!contacts.TryGetValue(key, out var before) || before != contact) Tell(contact, "OnTriggerEnter2D");
                Tell(contact, "OnTriggerStay2D");
            }
            contacts = now;
        }

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

        // Each side's object gets the other collider.
        static void Tell(Contact contact, string message)
        {
            foreach (var (self, other) in new[] { (contact.A, contact.B), (contact.B, contact.A) })
                if (!self.gameObject.destroyed && self.gameObject.activeInHierarchy)
                    foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        behaviour.Send(message, other);
        }
    }

    public static class Physics2D
    {
        // The nearest non-trigger box on a layer in the mask along the ray.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            direction = direction.normalized;
            foreach (var box in Engine.Colliders())
            {
                if (box.isTrigger || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Bounds bounds = box.bounds;
                float near = 0, far = distance;
                if (Slab(origin.x, direction.x, bounds.min.x, bounds.max.x, ref near, ref far)
                    && Slab(origin.y, direction.y, bounds.min.y, bounds.max.y, ref near, ref far)
                    && (hit.collider == null || near < hit.distance))
                    hit = new RaycastHit2D { collider = box, distance = near };
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0) return min <= origin && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = MathF.Max(near, MathF.Min(t1, t2));
            far = MathF.Min(far, MathF.Max(t1, t2));
            return near <= far;
        }
    }
}
