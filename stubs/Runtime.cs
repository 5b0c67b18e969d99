// A stand-in for the engine: time, random numbers, input, the log, the camera and sound.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// A frame is a fixed 0.02 s, scaled by timeScale.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>
        /// The max is left out.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    /// <summary>
    /// The host sets the horizontal axis, the mouse position and a click; a click lasts one frame.
    /// </summary>
    public static class Input
    {
        public static float horizontal;
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;

        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    /// <summary>
    /// An orthographic camera on an 800 x 600 screen, centred on its position.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.active.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize / 300;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 400) * unit, centre.y + (position.y - 300) * unit, centre.z + position.z);
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays nothing: it prints the clip's name.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine(name + ": sound " + clip.name);
    }
}
