// Stand-in for Unity's Input: the mouse, touches and keys are a state that the start and the tests set (SetMouse, SetTouches, SetKey); Down/Up hold for the one frame after the change, and the collider under the mouse gets OnMouse* messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        Space = 32
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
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
            // OnMouseDown and OnMouseUp go out during this call, not when the next frame runs,
            // while Unity sends mouse messages during its own frame update.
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
                return t;
            }).ToArray();
            touchFrame = Next;
            if (touchState.Length > 0) SetMouse(touchState[0].position, touchState[0].phase != TouchPhase.Ended && touchState[0].phase != TouchPhase.Canceled);
            else if (buttons[0]) SetMouse(mouse, false);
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

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keyUp.TryGetValue(key, out int f) && Now(f);

        private static float Pair(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1f : 0f;

        /// <summary>
        /// Frame is hooked to Engine.OnFrame only by the first SetMouse, SetMouseButton or
        /// SetTouches call. Until then, no OnMouseEnter, OnMouseExit or OnMouseDrag is sent, while
        /// Unity sends them without such a call.
        /// </summary>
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
            return Physics.Raycast(cam.ScreenPointToRay(mouse), out RaycastHit hit, cam.farClipPlane, ~(1 << 2)) ? hit.collider.gameObject : null;
        }

        private static void MouseMessages(bool down)
        {
            if (down)
            {
                pressed = UnderMouse();
                if (pressed != null) Engine.SendToObject(pressed, "OnMouseDown");
            }
            else
            {
                if (pressed) Engine.SendToObject(pressed, "OnMouseUp");
                pressed = null;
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
            if (pressed && buttons[0] && !Now(downFrame[0])) Engine.SendToObject(pressed, "OnMouseDrag");
        }
    }
}
