// Stand-in for Unity's UnityEngine.Input, Screen, KeyCode and ScreenOrientation: the host sets the input
// between frames, written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Unity's names and values for the keys the game can name.</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106,
        K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116,
        U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
        /// <summary>
        /// Only buttons 0 to 2 exist here, so a higher index throws, whereas Unity also reads extra
        /// mouse buttons.
        /// </summary>
        private static readonly bool[] _buttons = new bool[3];
        private static readonly bool[] _buttonsDown = new bool[3];

        /// <summary>
        /// Settable here so the host can supply values; in Unity, mousePosition and acceleration
        /// are read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static Vector3 acceleration { get; set; }

        public static bool GetKey(KeyCode key)
        {
            return _keys.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return _buttons[button];
        }

        /// <summary>True during the frame after the host pressed the button.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            return _buttonsDown[button];
        }

        public static void SetMouseButton(int button, bool down)
        {
            _buttonsDown[button] |= down && !_buttons[button];
            _buttons[button] = down;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                _keys.Add(key);
            }
            else
            {
                _keys.Remove(key);
            }
        }

        internal static void EndFrame()
        {
            System.Array.Clear(_buttonsDown, 0, _buttonsDown.Length);
        }

        internal static void Reset()
        {
            EndFrame();
            System.Array.Clear(_buttons, 0, _buttons.Length);
            _keys.Clear();
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }
}
