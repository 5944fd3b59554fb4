// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): not Unity, only the
// members that the game's scripts call, plus what the example host needs to drive them: a scene
// registry and a frame loop (Engine.Frame). Sounds and music print what a player would hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Removes the object at once, and a component passed here throws on the cast; Unity's
        /// Destroy also takes components and destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject.all.Remove((GameObject)obj);
        }

        /// <summary>
        /// Only a GameObject is accepted here, while Unity also takes a component and keeps its
        /// whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>()
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> all = new List<GameObject>();
        public List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;
        public bool kept;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            // In a scene load, Awake waits until the scene's fields are set.
            if (!Engine.loading)
                component.Message("Awake");
            return component;
        }

        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        // Calls a message method such as Awake, Start or Update by name, private ones included.
        public void Message(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        public bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, time, () => Message(methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Engine.Schedule(this, wait == null ? 0 : wait.seconds, () => StartCoroutine(routine));
            }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    // Game time, pending Invokes and coroutines, and the frame loop that the example host runs.
    public static class Engine
    {
        public static float time;
        public static bool loading;
        static List<(MonoBehaviour owner, float at, Action call)> scheduled = new List<(MonoBehaviour, float, Action)>();

        public static void Schedule(MonoBehaviour owner, float delay, Action call)
        {
            scheduled.Add((owner, time + delay, call));
        }

        public static void Frame(float deltaTime)
        {
            time += deltaTime;
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                script.Message("Start");
            }
            foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
                script.Message("Update");
            foreach (var item in scheduled.Where(s => s.at <= time).ToList())
            {
                scheduled.Remove(item);
                // Invokes and coroutines stop with their object.
                if (GameObject.all.Contains(item.owner.gameObject))
                    item.call();
            }
            if (SceneManager.next != null)
                Load();
        }

        // At the end of the frame: every object not kept is destroyed, the scene is built, then woken.
        static void Load()
        {
            string scene = SceneManager.next;
            SceneManager.next = null;
            GameObject.all.RemoveAll(g => !g.kept);
            int first = GameObject.all.Count;
            loading = true;
            SceneManager.scenes[scene]();
            loading = false;
            foreach (GameObject built in GameObject.all.Skip(first).ToList())
                foreach (Component component in built.components)
                    component.Message("Awake");
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
                return target;
            float k = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k, current.z + (target.z - current.z) * k);
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        // As in the engine, the int overload leaves max out.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // The save: one "key=value" line a key, in a file outside the repository, so it lasts between runs.
    public static class PlayerPrefs
    {
        public static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Game", "PlayerPrefs.txt");

        static Dictionary<string, int> Load()
        {
            if (!File.Exists(file))
                return new Dictionary<string, int>();
            return File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        static void Save(Dictionary<string, int> keys)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, keys.Select(k => k.Key + "=" + k.Value));
        }

        public static int GetInt(string key)
        {
            int value;
            Load().TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Each SetInt here rewrites the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> keys = Load();
            keys[key] = value;
            Save(keys);
        }

        public static void DeleteAll()
        {
            Save(new Dictionary<string, int>());
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            if (!isPlaying)
                Console.WriteLine(clip.name + " starts");
            isPlaying = true;
        }

        public void Stop()
        {
            if (isPlaying)
                Console.WriteLine(clip.name + " stops");
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine(clip.name + " sound");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string next;

        public static void LoadScene(string sceneName)
        {
            next = sceneName;
        }
    }
}
