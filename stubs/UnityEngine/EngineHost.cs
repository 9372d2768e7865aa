// Stands in for the Unity engine's player loop, as a hosting API that Unity does not have: the Player and the
// tests load scenes, run frames, set input, click (NGUI's camera) and reset the world through it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Scene name -> root prefab Resources paths (the host's scene table).
        public static Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>();

        // Destroys every object now and forgets the frame state, input and loaded assets.
        public static void Reset()
        {
            DestroyScene();
            World.Pending.Clear();
            World.PendingScene = null;
            PrefabLoader.Clear();
            Input.Held.Clear();
            Input.Down.Clear();
            Input.Up.Clear();
            Input.Axes.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        // Now: destroys the scene's objects, instantiates the scene's roots.
        public static void LoadScene(string name)
        {
            DestroyScene();
            foreach (string path in Scenes[name])
            {
                World.Instantiate(Resources.Load<GameObject>(path), null, true, false);
            }
        }

        private static void DestroyScene()
        {
            foreach (GameObject go in World.Roots.ToArray())
            {
                World.DestroyNow(go);
            }
        }

        // One frame: physics (rigidbody velocities), Start, Update, LateUpdate, due destroys, this frame's input
        // edges cleared, then a scene load that a script asked for.
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<GameObject> objects = World.AllObjects();
            List<Rigidbody> bodies = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Rigidbody>()).ToList();
            List<(Vector3, Quaternion)> poses = bodies.Select(rb => rb.Step(deltaTime)).ToList();
            for (int i = 0; i < bodies.Count; i++)
            {
                bodies[i].transform.position = poses[i].Item1;
                bodies[i].transform.rotation = poses[i].Item2;
            }
            List<MonoBehaviour> scripts = objects.SelectMany(go => go.m_Components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in scripts)
            {
                if (Live(mb) && mb.m_Awoken && !mb.m_Started)
                {
                    mb.m_Started = true;
                    World.Send(mb, "Start");
                }
            }
            foreach (string message in new[] { "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour mb in scripts)
                {
                    if (Live(mb) && mb.m_Started)
                    {
                        World.Send(mb, message);
                    }
                }
            }
            foreach (KeyValuePair<Object, float> p in World.Pending.ToArray())
            {
                if (p.Value <= Time.time)
                {
                    World.Pending.Remove(p);
                    World.DestroyNow(p.Key);
                }
            }
            Input.Down.Clear();
            Input.Up.Clear();
            if (World.PendingScene != null)
            {
                string scene = World.PendingScene;
                World.PendingScene = null;
                LoadScene(scene);
            }
        }

        private static bool Live(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        // Held state; GetKeyDown/GetKeyUp see the change during the next frame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && Input.Held.Add(key))
            {
                Input.Down.Add(key);
            }
            else if (!down && Input.Held.Remove(key))
            {
                Input.Up.Add(key);
            }
        }

        public static void SetMouseButton(int button, bool down)
        {
            SetKey(KeyCode.Mouse0 + button, down);
        }

        public static void SetAxis(string name, float value)
        {
            Input.Axes[name] = value;
        }

        // NGUI's click: none on an inactive object or one whose BoxCollider is disabled; else OnClick on every script.
        public static void Click(GameObject go)
        {
            BoxCollider collider = go.GetComponent<BoxCollider>();
            if (!go.activeInHierarchy || collider != null && !collider.enabled)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                World.Send(mb, "OnClick");
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in World.AllObjects().SelectMany(go => go.GetComponents<MonoBehaviour>()))
            {
                World.Send(mb, "OnApplicationQuit");
            }
        }

        // Scene root objects, active or not.
        public static IEnumerable<GameObject> Roots
        {
            get { return World.Roots.ToArray(); }
        }

        // "Root/Child/Grandchild" from the roots, inactive ones included.
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Trim('/').Split('/', 2);
            foreach (GameObject root in World.Roots)
            {
                Transform t = root.name != parts[0] ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (t != null)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
