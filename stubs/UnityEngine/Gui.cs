// Stand-in for the engine (Unity): the legacy GUI (GUIText, GUITexture, GUI.TextField, GUISkin, GUIStyle); nothing is drawn,
// what OnGUI draws is listed by the player's show.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center }

    public abstract class GUIElement : Behaviour
    {
        /// <summary>The element's rect in screen pixels, (0,0) bottom left.</summary>
        public abstract Rect GetScreenRect(Camera camera = null);
        public bool HitTest(Vector3 screenPosition, Camera camera = null) => GetScreenRect(camera).Contains(screenPosition);
        internal bool Visible => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        // rect = (position.x * 960 + pixelInset.x, position.y * 640 + pixelInset.y, pixelInset.width, pixelInset.height)
        public override Rect GetScreenRect(Camera camera = null)
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Vector2 pixelOffset;
        public Font font;
        public int fontSize;
        public TextAnchor anchor = TextAnchor.UpperLeft;
        public TextAlignment alignment = TextAlignment.Left;
        public float lineSpacing = 1f;
        Material mat;
        [NonSerialized] bool instanced;

        /// <summary>This text's own material (made on first read, like the engine); material.color is the text colour.</summary>
        public Material material
        {
            get
            {
                if (!instanced) { mat = mat ? new Material(mat) : new Material { name = "Font Material" }; instanced = true; }
                return mat;
            }
            set { mat = value; instanced = true; }
        }

        // Estimated size: 0.6 em per character, one line per '\n'; placed by anchor at position + pixelOffset.
        public override Rect GetScreenRect(Camera camera = null)
        {
            float size = fontSize > 0 ? fontSize : font != null && font.fontSize > 0 ? font.fontSize : 16;
            string[] lines = (text ?? "").Split('\n');
            float w = 0;
            foreach (var l in lines) w = Math.Max(w, l.Length * size * 0.6f);
            float h = lines.Length * size * lineSpacing;
            Vector3 p = transform.position;
            float ax = p.x * Screen.width + pixelOffset.x, ay = p.y * Screen.height + pixelOffset.y;
            int col = (int)anchor % 3, row = (int)anchor / 3;
            float x = ax - w * col / 2f;
            float y = ay - h * (2 - row) / 2f;
            return new Rect(x, y, w, h);
        }
    }

    public class GUIStyle
    {
        public Font font;
        public string name = "";
        public GUIStyle() { }
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle label = new GUIStyle { name = "label" };
        public GUIStyle textField = new GUIStyle { name = "textfield" };
    }

    /// <summary>Immediate-mode GUI called from OnGUI. Rects are in GUI space: (0,0) top left, y down.</summary>
    public static class GUI
    {
        static GUISkin defaultSkin = new GUISkin { name = "Default" };
        static GUISkin current;
        public static GUISkin skin { get => current ? current : defaultSkin; set => current = value; }
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }

        /// <summary>What OnGUI drew in the last frame (stand-in addition): a description and its GUI-space rect.</summary>
        internal static readonly List<(string what, Rect rect)> Drawn = new List<(string, Rect)>();

        public static void DrawTexture(Rect position, Texture image) => Drawn.Add(("texture [" + (image ? image.name : "") + "]", position));

        /// <summary>Returns text with the text typed this frame appended (backspace '\b' deletes), cut to maxLength.</summary>
        public static string TextField(Rect position, string text, int maxLength)
        {
            text ??= "";
            string typed = Input.TakeTypedText();
            if (enabled && typed.Length > 0)
            {
                var sb = new System.Text.StringBuilder(text);
                foreach (char ch in typed)
                {
                    if (ch == '\b') { if (sb.Length > 0) sb.Length--; }
                    else if (ch != '\n' && ch != '\r' && (maxLength <= 0 || sb.Length < maxLength)) sb.Append(ch);
                }
                changed = true;
                text = sb.ToString();
            }
            Drawn.Add(("textfield \"" + text + "\"", position));
            return text;
        }
    }
}
