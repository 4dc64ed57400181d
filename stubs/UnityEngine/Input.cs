// Stand-in for UnityEngine's Input, Touch, Time, Screen and Debug: the host feeds the touch and the clock (engine stand-in, not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static Touch? touch;
        static Vector3 mouse;

        public static int touchCount => touch.HasValue ? 1 : 0;
        public static Touch GetTouch(int index)
        {
            if (index != 0 || !touch.HasValue) throw new ArgumentException("Index out of bounds.");
            return touch.Value;
        }
        public static Vector3 mousePosition => mouse;

        // Host: the one finger for the following frames.
        public static void SetTouch(TouchPhase phase, float x, float y)
        {
            touch = new Touch { phase = phase, position = new Vector2(x, y) };
            mouse = new Vector3(x, y, 0);
        }

        public static void ClearTouch() { touch = null; }

        // After a frame: Began and Moved become Stationary (the finger rests), Ended and Canceled are gone.
        internal static void AfterFrame()
        {
            if (!touch.HasValue) return;
            TouchPhase p = touch.Value.phase;
            if (p == TouchPhase.Ended || p == TouchPhase.Canceled) touch = null;
            else touch = new Touch { phase = TouchPhase.Stationary, position = touch.Value.position };
        }

        internal static void Reset() { touch = null; mouse = Vector3.zero; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 30f;
        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
    }

    public static class Debug
    {
        // Every error message logged, so tests can check that none was.
        public static List<string> errors = new List<string>();

        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message)
        {
            errors.Add(message?.ToString());
            Console.WriteLine("Error: " + message);
        }
    }
}
