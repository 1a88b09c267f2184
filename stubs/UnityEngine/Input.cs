// Stand-in for the Unity engine (not Unity's code): input set by whoever runs the frames, time, and plain holders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { E, Escape }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressKey(KeyCode key) => keysDown.Add(key);     // down on this frame only
        internal static void EndFrame() => keysDown.Clear();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// This stub fixes deltaTime at 0.02, unlike Unity, where it is each frame's measured
        /// duration.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }
        public static void Quit() => quitRequested = true;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        /// <summary>
        /// This stub draws nothing, unlike Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color blue => new Color { b = 1, a = 1 };
    }

    public class Material { }

    public class Camera : Component { }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Animations
{
    public class ParentConstraint : Component { }
}
