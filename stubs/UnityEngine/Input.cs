// Stand-in for the Unity engine (not Unity's code): input set by the host, and the mouse messages
// (OnMouseEnter/Exit, OnMouseDown, OnMouseDrag) sent to the collider under the mouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { A, D, J, S, LeftArrow, RightArrow }

    public static class Input
    {
        internal static readonly Dictionary<object, bool> buttons = new Dictionary<object, bool>(), keys = new Dictionary<object, bool>();
        static readonly HashSet<object> down = new HashSet<object>(), up = new HashSet<object>();
        internal static float scroll;
        static GameObject hovered, pressed;

        public static Vector3 mousePosition { get; internal set; }

        internal static void Set(Dictionary<object, bool> state, object what, bool value)
        {
            state.TryGetValue(what, out bool was);
            state[what] = value;
            object key = (state == buttons ? "b" : "k", what);
            if (value && !was) down.Add(key);
            if (!value && was) up.Add(key);
        }

        internal static void Clear()
        {
            buttons.Clear();
            keys.Clear();
            down.Clear();
            up.Clear();
            scroll = 0;
            hovered = pressed = null;
            mousePosition = Vector3.zero;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            scroll = 0;
        }

        public static bool GetMouseButton(int button) => buttons.TryGetValue(button, out bool b) && b;
        public static bool GetMouseButtonDown(int button) => down.Contains(("b", (object)button));
        public static bool GetMouseButtonUp(int button) => up.Contains(("b", (object)button));
        public static bool GetKey(KeyCode key) => keys.TryGetValue(key, out bool b) && b;
        public static bool GetKeyDown(KeyCode key) => down.Contains(("k", (object)key));
        public static bool GetKeyUp(KeyCode key) => up.Contains(("k", (object)key));

        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse ScrollWheel") return scroll;
            // Axes other than the scroll wheel and Horizontal give 0 here, where Unity throws for
            // an axis that is not set up. Horizontal jumps straight to -1, 0 or 1, without the
            // smoothing Unity's GetAxis applies.
            if (axisName != "Horizontal") return 0;
            float right = GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0;
            float left = GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0;
            return right - left;
        }

        // The enabled collider under the mouse nearest the camera is the hovered one.
        internal static void SendMouseMessages()
        {
            Camera cam = Camera.main;
            GameObject now = null;
            if (cam != null)
            {
                Vector2 p = cam.ScreenToWorldPoint(mousePosition);
                float z = float.MaxValue;
                foreach (var o in World.objects)
                    if (o.Live)
                        foreach (var c in o.components)
                            if (c is Collider2D col && col.enabled && !col.destroyed && col.Contains(p) && o.transform.position.z < z)
                            {
                                z = o.transform.position.z;
                                now = o;
                            }
            }
            if (now != hovered)
            {
                if (hovered != null && hovered.Live) World.SendAll(hovered, "OnMouseExit");
                hovered = now;
                if (now != null) World.SendAll(now, "OnMouseEnter");
            }
            if (GetMouseButtonDown(0) && hovered != null)
            {
                pressed = hovered;
                World.SendAll(pressed, "OnMouseDown");
            }
            // Releasing only forgets the pressed object: unlike Unity, no OnMouseUp or
            // OnMouseUpAsButton is sent.
            if (!GetMouseButton(0)) pressed = null;
            else if (pressed != null && pressed.Live && !GetMouseButtonDown(0)) World.SendAll(pressed, "OnMouseDrag");
        }
    }
}
