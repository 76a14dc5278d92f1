// Plain stand-in for Unity's Input, Touch, TouchPhase and KeyCode. There is no device: the host
// says what is pressed or touched, and the scripts read it. A press, a key going down and the
// touches last one frame; held keys and axes stay until the host changes them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
    }

    public enum TouchPhase { Began, Moved, Stationary }

    public struct Touch
    {
        public Vector2 position { get; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touches = new Touch[0];

        static Input()
        {
            // The frame's presses are over once its scripts have run.
            EngineHost.FrameTick += () =>
            {
                down.Clear();
                buttonsDown.Clear();
                touches = new Touch[0];
            };
            EngineHost.Resetting += () =>
            {
                held.Clear();
                down.Clear();
                buttonsDown.Clear();
                axes.Clear();
                touches = new Touch[0];
            };
        }

        // Host side.

        /// <summary>Presses a mouse button for the next frame.</summary>
        public static void PressMouseButton(int button) => buttonsDown.Add(button);

        /// <summary>Holds or releases a key; a key pressed now also counts as down for the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }

        /// <summary>Sets the value GetAxis gives for the axis, -1..1.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>The touches on screen for the next frame.</summary>
        public static void SetTouches(params Touch[] current) => touches = (Touch[])current.Clone();

        // Script side.

        public static Vector3 mousePosition { get; }

        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touches.Length) throw new ArgumentException("Index out of bounds.");
            return touches[index];
        }
    }
}
