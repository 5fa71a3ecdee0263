// Stand-in for the Unity engine: time, input, logging, cursor and the attributes the scripts use.
// Input comes from what the host sets for the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public enum KeyCode
    {
        /// <summary>
        /// KeyCode.A is 0 here, unlike Unity, where it is 97.
        /// </summary>
        A, D, E, F, I, Q, V, X, Z,
        Alpha1, Alpha2, Alpha4,
        Space, Escape, LeftArrow, RightArrow
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Time
    {
        internal const float FrameTime = 1f / 60f;
        public static float timeScale = 1;

        public static float deltaTime
        {
            // Always 1/60 s times timeScale in this stub; Unity measures real frame time.
            get { return FrameTime * timeScale; }
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> ButtonsDown = new HashSet<int>();
        static readonly HashSet<int> ButtonsUp = new HashSet<int>();
        static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return ButtonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return ButtonsUp.Contains(button); }

        public static float GetAxis(string axisName)
        {
            // An unset axis gives 0 here; Unity throws for an axis not set up.
            return Axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        internal static void PressKey(KeyCode key) { KeysDown.Add(key); }
        internal static void PressButton(int button) { ButtonsDown.Add(button); }
        internal static void ReleaseButton(int button) { ButtonsUp.Add(button); }
        internal static void SetAxis(string axisName, float value) { Axes[axisName] = value; }

        internal static void Reset()
        {
            EndFrame();
            Axes.Clear();
            mousePosition = new Vector3(960, 540, 0);
        }

        internal static void EndFrame()
        {
            KeysDown.Clear();
            ButtonsDown.Clear();
            ButtonsUp.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Draws nothing here, unlike Unity.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}
