// Stand-in for Unity's Input: the mouse, touches and keys are a state that the start and the tests set (SetMouse, SetTouches, SetKey); Down/Up hold for the one frame after the change, and the collider under the mouse gets OnMouse* messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum TouchType { Direct, Indirect, Stylus }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float radius { get; set; }
        public TouchType type { get; set; }
    }

    public static class Input
    {
        private static Vector3 mouse;
        private static Vector3 mouseDelta;
        private static int mouseDeltaFrame = -1;
        private static readonly bool[] buttons = new bool[3];
        private static readonly int[] downFrame = { -1, -1, -1 }, upFrame = { -1, -1, -1 };
        private static Touch[] touchState = new Touch[0];
        private static int touchFrame = -1;
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> keyDown = new Dictionary<KeyCode, int>(), keyUp = new Dictionary<KeyCode, int>();
        private static bool hooked;
        private static GameObject pressed, hovered;

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool touchSupported => true;
        public static bool mousePresent => true;
        public static bool compensateSensors { get; set; } = true;
        public static string inputString => "";
        public static Vector3 acceleration => new Vector3(0f, -1f, 0f);
        public static Vector2 mouseScrollDelta => Vector2.zero;

        private static int Next => Time.frameCount + 1;
        private static bool Now(int frame) => frame == Time.frameCount;

        /// <summary>Stand-in only: moves the mouse and presses or releases its left button (as the first touch does on a device).</summary>
        public static void SetMouse(Vector3 position, bool down) => SetMouseButton(position, 0, down);

        /// <summary>Stand-in only: moves the mouse and presses or releases one of its buttons (0 left, 1 right, 2 middle).</summary>
        public static void SetMouseButton(Vector3 position, int button, bool down)
        {
            Hook();
            if (mouseDeltaFrame != Next) { mouseDelta = Vector3.zero; mouseDeltaFrame = Next; }
            mouseDelta += position - mouse;
            mouse = new Vector3(position.x, position.y, 0f);
            if (buttons[button] == down) return;
            buttons[button] = down;
            if (down) downFrame[button] = Next; else upFrame[button] = Next;
            if (button == 0) MouseMessages(down);
        }

        /// <summary>Stand-in only: the fingers on the screen this frame; the first one also moves the mouse. Began and Moved become Stationary, and Ended/Canceled fingers go, after one frame.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Hook();
            Touch[] before = Current();
            touchState = touches.Select(t =>
            {
                if (t.deltaPosition == Vector2.zero && t.phase == TouchPhase.Moved)
                    foreach (Touch b in before) if (b.fingerId == t.fingerId) t.deltaPosition = t.position - b.position;
                if (t.rawPosition == Vector2.zero) t.rawPosition = t.position;
                if (t.tapCount == 0) t.tapCount = 1;
                t.deltaTime = Time.deltaTime;
                return t;
            }).ToArray();
            touchFrame = Next;
            if (!simulateMouseWithTouches) return;
            if (touchState.Length > 0) SetMouse(touchState[0].position, touchState[0].phase != TouchPhase.Ended && touchState[0].phase != TouchPhase.Canceled);
            else if (buttons[0]) SetMouse(mouse, false);
        }

        /// <summary>Stand-in only: presses or releases a key.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            Hook();
            if (down == keys.Contains(key)) return;
            if (down) { keys.Add(key); keyDown[key] = Next; } else { keys.Remove(key); keyUp[key] = Next; }
        }

        private static Touch[] Current()
        {
            if (Time.frameCount <= touchFrame) return touchState;
            return touchState.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; return t; }).ToArray();
        }

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => Now(downFrame[button]);
        public static bool GetMouseButtonUp(int button) => Now(upFrame[button]);

        public static int touchCount => Current().Length;
        public static Touch[] touches => Current();
        public static Touch GetTouch(int index) => Current()[index];

        public static bool GetKey(KeyCode key) => keys.Contains(key) || key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 && buttons[key - KeyCode.Mouse0];
        public static bool GetKeyDown(KeyCode key) => keyDown.TryGetValue(key, out int f) && Now(f) || key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 && GetMouseButtonDown(key - KeyCode.Mouse0);
        public static bool GetKeyUp(KeyCode key) => keyUp.TryGetValue(key, out int f) && Now(f) || key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 && GetMouseButtonUp(key - KeyCode.Mouse0);
        public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKey(k);
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
        public static bool GetKeyUp(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k);
        public static bool anyKey => keys.Count > 0 || buttons.Any(b => b);
        public static bool anyKeyDown => keyDown.Values.Any(Now) || downFrame.Any(Now);

        private static KeyCode Button(string name) => name == "Fire1" ? KeyCode.Mouse0 : name == "Fire2" ? KeyCode.Mouse1 : name == "Fire3" ? KeyCode.Mouse2 : name == "Jump" ? KeyCode.Space : name == "Submit" ? KeyCode.Return : name == "Cancel" ? KeyCode.Escape : KeyCode.None;
        public static bool GetButton(string name) => GetKey(Button(name));
        public static bool GetButtonDown(string name) => GetKeyDown(Button(name));
        public static bool GetButtonUp(string name) => GetKeyUp(Button(name));

        // Mouse X/Y are the pixel delta of the frame times the input manager's sensitivity 0.1.
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return Now(mouseDeltaFrame) ? mouseDelta.x * 0.1f : 0f;
                case "Mouse Y": return Now(mouseDeltaFrame) ? mouseDelta.y * 0.1f : 0f;
                case "Horizontal": return Pair(KeyCode.RightArrow, KeyCode.D) - Pair(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Pair(KeyCode.UpArrow, KeyCode.W) - Pair(KeyCode.DownArrow, KeyCode.S);
                default: return 0f;
            }
        }
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        private static float Pair(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1f : 0f;
        public static void ResetInputAxes() => mouseDelta = Vector3.zero;

        private static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.OnFrame += Frame;
            Engine.ResetAll += Clear;
        }

        private static void Clear()
        {
            mouse = mouseDelta = Vector3.zero; mouseDeltaFrame = touchFrame = -1;
            for (int i = 0; i < 3; i++) { buttons[i] = false; downFrame[i] = upFrame[i] = -1; }
            touchState = new Touch[0]; keys.Clear(); keyDown.Clear(); keyUp.Clear();
            pressed = hovered = null;
        }

        private static GameObject UnderMouse()
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            return Physics.Raycast(cam.ScreenPointToRay(mouse), out RaycastHit hit, cam.farClipPlane, cam.cullingMask & Physics.DefaultRaycastLayers) ? hit.collider.gameObject : null;
        }

        private static void MouseMessages(bool down)
        {
            if (down)
            {
                pressed = UnderMouse();
                if (pressed != null) Engine.SendToObject(pressed, "OnMouseDown");
            }
            else if (pressed != null)
            {
                GameObject was = pressed;
                pressed = null;
                if (!was) return;
                Engine.SendToObject(was, "OnMouseUp");
                if (UnderMouse() == was) Engine.SendToObject(was, "OnMouseUpAsButton");
            }
        }

        private static void Frame()
        {
            GameObject over = UnderMouse();
            if (over != hovered)
            {
                if (hovered) Engine.SendToObject(hovered, "OnMouseExit");
                hovered = over;
                if (over != null) Engine.SendToObject(over, "OnMouseEnter");
            }
            else if (over != null) Engine.SendToObject(over, "OnMouseOver");
            if (pressed && buttons[0] && !Now(downFrame[0])) Engine.SendToObject(pressed, "OnMouseDrag");
        }
    }
}
