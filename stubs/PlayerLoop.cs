// Stand-in for Unity's player loop, driven by the host's part in example/: frames with Start and
// Update, Rigidbody2D motion, contacts that the host names (there is no collision detection),
// Instantiate and Destroy, and scene loading through the host's builder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static int? requestedScene;
        static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Makes the scene of a build index; set by the host's part.
        public static Action<int> SceneBuilder;
        public static int ActiveScene { get; private set; }
        public static bool QuitRequested { get; set; }

        // The scene's objects that run: active, with all their parents.
        public static IEnumerable<GameObject> Running => objects.Where(o => o.activeInHierarchy).ToList();

        public static void LoadScene(int buildIndex)
        {
            objects.Clear();
            destroyed.Clear();
            requestedScene = null;
            ActiveScene = buildIndex;
            SceneBuilder(buildIndex);
        }

        // Takes an object and its children out of the scene: an asset that the loop does not run.
        public static GameObject Prefab(GameObject root)
        {
            objects.RemoveAll(o => Within(o, root));
            return root;
        }

        public static void PressKey(KeyCode key) => keysPressed.Add(key);

        /// <summary>
        /// Only Start and Update are sent here; Unity also sends Awake, OnEnable, FixedUpdate and
        /// LateUpdate, which never run in this loop.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            for (int i = 0; i < objects.Count; i++)
            {
                foreach (MonoBehaviour behaviour in objects[i].components.OfType<MonoBehaviour>().ToList())
                {
                    if (!behaviour.started && behaviour.enabled && objects[i].activeInHierarchy)
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                }
            }
            foreach (GameObject gameObject in objects.ToList())
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.started && behaviour.enabled && gameObject.activeInHierarchy)
                    {
                        Send(behaviour, "Update");
                    }
                }
            }
            foreach (GameObject gameObject in Running)
            {
                Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
                if (body != null && body.bodyType == RigidbodyType2D.Dynamic && body.simulated)
                {
                    // Gravity is added once per frame using deltaTime, with no mass, drag or
                    // gravity scale, and nothing collides; Unity steps 2D physics on its fixed
                    // timestep.
                    body.velocity = new Vector2(body.velocity.x + Physics2D.gravity.x * Time.deltaTime, body.velocity.y + Physics2D.gravity.y * Time.deltaTime);
                    gameObject.transform.position = gameObject.transform.position + (Vector3)(body.velocity * Time.deltaTime);
                }
            }
            keysDown.Clear();
            EndOfFrame();
        }

        // A contact between two objects: the enter and exit messages on the scripts of both, or the
        // trigger message where either collider is a trigger.
        public static void Contact(GameObject a, GameObject b)
        {
            Collider2D colliderA = a.GetComponent<Collider2D>();
            Collider2D colliderB = b.GetComponent<Collider2D>();
            if ((colliderA != null && colliderA.isTrigger) || (colliderB != null && colliderB.isTrigger))
            {
                SendAll(a, "OnTriggerEnter2D", colliderB);
                SendAll(b, "OnTriggerEnter2D", colliderA);
            }
            else
            {
                SendAll(a, "OnCollisionEnter2D", new Collision2D(b));
                SendAll(b, "OnCollisionEnter2D", new Collision2D(a));
                // Exit follows enter within the same call, whereas Unity sends it only when the
                // contact ends.
                SendAll(a, "OnCollisionExit2D", new Collision2D(b));
                SendAll(b, "OnCollisionExit2D", new Collision2D(a));
            }
            EndOfFrame();
        }

        internal static void Destroy(GameObject gameObject) => destroyed.Add(gameObject);

        // Copies an object with its children and components; of each component, the public and
        // [SerializeField] fields are copied and the others start fresh.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component made = copy.AddComponent(component.GetType());
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        {
                            field.SetValue(made, field.GetValue(component));
                        }
                    }
                }
            }
            foreach (Transform child in original.transform.children.ToList())
            {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }

        static bool Within(GameObject gameObject, GameObject root)
        {
            for (Transform t = gameObject.transform; t != null; t = t.parent)
            {
                if (t.gameObject == root)
                {
                    return true;
                }
            }
            return false;
        }

        static void EndOfFrame()
        {
            if (destroyed.Count > 0)
            {
                List<GameObject> gone = destroyed.ToList();
                destroyed.Clear();
                objects.RemoveAll(o => gone.Any(d => Within(o, d)));
            }
            if (requestedScene.HasValue)
            {
                LoadScene(requestedScene.Value);
            }
        }

        static void SendAll(GameObject gameObject, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, argument);
            }
        }

        // Calls a script's message method, found by name as Unity does, where it has one.
        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            try
            {
                // A message method that leaves out its parameter, which Unity accepts, is still
                // handed the argument here, and Invoke throws.
                method?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                // The script's exception is rethrown out of Frame or Contact; Unity instead logs
                // it and keeps running.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
