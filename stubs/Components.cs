// Stand-in for Unity's components, assets and static services (rendering, audio, physics, input,
// time, logging): plain holders of the values that src/ sets and reads. No renderer, no audio.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class PhysicsMaterial2D : Object { }

    public class Camera : Behaviour { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [SerializeField] float volumeLevel = 1;

        public float volume { get => volumeLevel; set => volumeLevel = Math.Clamp(value, 0, 1); }
        // A clip has no length here: it plays until it is stopped.
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float rotation;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public bool simulated = true;
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // The host's part sets the mouse; a key pressed through PlayerLoop.PressKey is down for one frame.
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => PlayerLoop.keysDown.Contains(key);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // Both ends are included.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * generator.Next(0, (1 << 24) + 1) / (1 << 24);

        // The top is left out.
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => PlayerLoop.QuitRequested = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = PlayerLoop.ActiveScene };
        public static void LoadScene(int sceneBuildIndex) => PlayerLoop.requestedScene = sceneBuildIndex;
    }
}

namespace TMPro
{
    // Stand-in for TextMeshPro's UI text: only the text that it shows.
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
