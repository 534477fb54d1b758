// Stand-in for the Unity engine (Unity can't be had here and is not rebuilt): time, input, scenes,
// settings, drawing, sound, terrain, navigation and physics, with only the members that the scripts
// in src/ call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>The host sets keys and touches; they hold for one frame.</summary>
    public static class Input
    {
        public static readonly List<KeyCode> keys = new List<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static int loadedLevel;
        public static string loadedLevelName => Engine.buildList[loadedLevel].name;
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void LoadLevel(string name) => LoadLevel(Array.FindIndex(Engine.buildList, s => s.name == name));
        public static void LoadLevelAsync(int index) => LoadLevel(index);
        public static void Quit() => Engine.quit = true;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    /// <summary>Kept between starts in PlayerPrefs.txt, in the folder the program is started from:
    /// read at first use, written at each change.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> ints = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) { ints[key] = value; Save(); }
        public static void DeleteAll() { ints.Clear(); Save(); }
        static void Save() => File.WriteAllLines(FileName, ints.Select(p => p.Key + "\t" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class GUI
    {
        /// <summary>What was drawn in the current frame.</summary>
        public static readonly List<Texture> drawn = new List<Texture>();
        public static void DrawTexture(Rect position, Texture image) => drawn.Add(image);
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public bool isPlaying => playing && enabled;
        /// <summary>Enabling it plays it, as a source set to play on awake does.</summary>
        public new bool enabled { get => base.enabled; set => playing |= base.enabled = value; }
        public void Play() => playing = true;
        public void Pause() => playing = false;
    }

    /// <summary>A flat terrain.</summary>
    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain => FindObjectOfType<Terrain>();
        public float SampleHeight(Vector3 worldPosition) => 0f;
    }

    /// <summary>Stands in for the navigation mesh: while enabled it moves its object straight
    /// toward its destination.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination is not Vector3 target) return;
            var to = target - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = to.magnitude <= step ? target : transform.position + to.normalized * step;
        }
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The ray against the spheres of active objects; the nearest hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            var d = direction.normalized;
            foreach (var sphere in Object.FindObjectsOfType<SphereCollider>())
            {
                var o = sphere.transform.position - origin;
                float along = Vector3.Dot(o, d), r2 = sphere.radius * sphere.radius, off2 = Vector3.Dot(o, o) - along * along;
                if (off2 > r2) continue;
                float t = along - (float)Math.Sqrt(r2 - off2);
                if (t >= 0 && t < hitInfo.distance)
                    hitInfo = new RaycastHit { point = origin + d * t, distance = t, transform = sphere.transform };
            }
            return hitInfo.transform != null;
        }
    }
}
