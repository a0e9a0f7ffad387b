// Stand-in for the engine (Unity): mouse, keys and typed text (set by the Player or a test), and the Player that plays by commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only mouse buttons 0 to 2 are tracked, so any other index reads as false here; Unity also
    /// reports extra mouse buttons from index 3 up.
    /// </summary>
    public static class Input
    {
        static Vector3 mouse, mouseDelta;
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static string typed = "";

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => button >= 0 && button < 3 && held[button];
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && down[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && up[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>"Mouse X"/"Mouse Y": the pointer's move this frame in pixels times 0.1 (0 when it didn't move).</summary>
        public static float GetAxis(string axis) => axis == "Mouse X" ? mouseDelta.x * 0.1f : axis == "Mouse Y" ? mouseDelta.y * 0.1f : 0f;

        // ---- simulation (stand-in addition): takes effect in the next frame, cleared after it ----
        public static void SetMousePosition(float x, float y)
        {
            var p = new Vector3(x, y, 0f);
            mouseDelta += p - mouse;
            mouse = p;
        }
        public static void PressMouse(int button = 0) { if (!held[button]) { held[button] = true; down[button] = true; } }
        public static void ReleaseMouse(int button = 0) { if (held[button]) { held[button] = false; up[button] = true; } }
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void TypeText(string text) => typed += text ?? "";

        internal static string TakeTypedText() { string t = typed; typed = ""; return t; }
        internal static void EndFrame()
        {
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keysDown.Clear();
            mouseDelta = Vector3.zero;
            typed = "";
        }
        internal static void Clear()
        {
            EndFrame();
            Array.Clear(held, 0, 3);
            mouse = Vector3.zero;
        }
    }

    /// <summary>Plays the game by text commands (see DESIGN.md): tap, click, drag, key, type, wait, show, quit.</summary>
    public static class Player
    {
        const int SettleFrames = 5;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Run(TextReader input)
        {
            string line;
            while (!Application.HasQuit && (line = input.ReadLine()) != null)
                if (!Execute(line)) break;
        }

        /// <summary>Runs one command line; false for quit.</summary>
        public static bool Execute(string commandLine)
        {
            string line = (commandLine ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            int sp = line.IndexOf(' ');
            string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (cmd)
                {
                    case "quit": return false;
                    case "tap": Tap(rest); break;
                    case "click": Click(F(args, 0), F(args, 1)); break;
                    case "drag": Drag(F(args, 0), F(args, 1), F(args, 2), F(args, 3), F(args, 4)); break;
                    case "key":
                        if (!Enum.TryParse(rest, true, out KeyCode key) || rest.Length == 0 || char.IsDigit(rest[0])) { Error("unknown key: " + rest); break; }
                        Input.PressKey(key);
                        Frames(1 + SettleFrames);
                        break;
                    case "type":
                        Input.TypeText(sp < 0 ? "" : commandLine.Trim().Substring(sp + 1).Replace("\\b", "\b"));
                        Frames(1 + SettleFrames);
                        break;
                    case "wait": Engine.Run(F(args, 0)); break;
                    case "show": Show(); break;
                    default: Error("unknown command: " + cmd); break;
                }
            }
            catch (FormatException) { Error("bad arguments: " + line); }
            catch (Exception e) { Engine.Report(e); }
            return true;
        }

        static float F(string[] a, int i)
        {
            if (i >= a.Length || !float.TryParse(a[i], NumberStyles.Float, Inv, out float v)) throw new FormatException();
            return v;
        }
        static void Error(string msg) => Engine.Out.WriteLine("[player] " + msg);
        static void Frames(int n) { for (int i = 0; i < n && !Application.HasQuit; i++) Engine.Step(); }

        static void Click(float x, float y)
        {
            Input.SetMousePosition(x, y);
            Input.PressMouse();
            Frames(1);
            Input.ReleaseMouse();
            Frames(1 + SettleFrames);
        }

        static void Drag(float x1, float y1, float x2, float y2, float seconds)
        {
            Input.SetMousePosition(x1, y1);
            Input.PressMouse();
            Frames(1);
            int n = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
            for (int i = 1; i <= n; i++)
            {
                Input.SetMousePosition(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n);
                Frames(1);
            }
            Input.ReleaseMouse();
            Frames(1 + SettleFrames);
        }

        static readonly Rect ScreenRect = new Rect(0, 0, Screen.width, Screen.height);

        static IEnumerable<GUIElement> VisibleItems() =>
            Engine.LiveObjects().Where(g => g.activeInHierarchy)
                  .SelectMany(g => g.GetComponents<GUIElement>())
                  .Where(e => e.Visible)
                  .Where(e => { var r = e.GetScreenRect(); return r.xMax >= 0 && r.xMin <= ScreenRect.width && r.yMax >= 0 && r.yMin <= ScreenRect.height; });

        /// <summary>Finds the visible GUI item named NAME (the front-most, then the newest) and clicks its centre.</summary>
        static void Tap(string name)
        {
            var items = VisibleItems().ToList();
            var match = items.Where(e => e.name == name).ToList();
            if (match.Count == 0) match = items.Where(e => string.Equals(e.name, name, StringComparison.OrdinalIgnoreCase)).ToList();
            if (match.Count == 0) { Error("no visible GUI item named " + name); return; }
            var item = match.AsEnumerable().Reverse().OrderBy(e => e is GUITexture ? 0 : 1).ThenByDescending(e => e.transform.position.z).First();
            var c = item.GetScreenRect().center;
            Click(c.x, c.y);
        }

        static string R(Rect r) => string.Format(Inv, "({0:0}, {1:0}, {2:0}, {3:0})", r.x, r.y, r.width, r.height);

        static void Show()
        {
            var o = Engine.Out;
            foreach (var e in VisibleItems())
            {
                // A GUITexture's colour 0.5 draws the texture as it is, so its alpha is twice color.a.
                var (what, alpha) = e is GUIText t
                    ? ("\"" + (t.text ?? "").Replace("\n", "\\n") + "\"", t.material.color.a)
                    : ("[" + (((GUITexture)e).texture ? ((GUITexture)e).texture.name : "") + "]", Math.Min(1f, 2f * ((GUITexture)e).color.a));
                o.WriteLine("[gui] " + e.name + " " + what + " " + R(e.GetScreenRect()) + (alpha < 1f ? string.Format(Inv, " alpha {0:0.00}", alpha) : ""));
            }
            // What OnGUI drew in the last frame, its rect turned from GUI space (top left) to screen pixels.
            foreach (var (what, r) in GUI.Drawn) o.WriteLine("[drawn] " + what + " " + R(new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height)));
            foreach (var g in Engine.LiveObjects().Where(g => g.activeInHierarchy))
            {
                if (g.GetComponent<Rigidbody>() != null) o.WriteLine("[body] " + g.name + " " + g.transform.position);
                if (g.GetComponent<TrailRenderer>() is TrailRenderer trail && trail.enabled) o.WriteLine("[trail] " + g.name + " " + g.transform.position);
            }
        }
    }
}
