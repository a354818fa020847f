// Stand-in for the Unity engine: input, GUI events and immediate-mode controls, recorded instead of drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// One frame's input, filled by the host through Engine.
	public static class Input
	{
		internal static List<KeyCode> keysDown = new List<KeyCode>();
		internal static bool bButton, bButtonDown, bButtonUp;
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Only button 0 is ever reported here, unlike Unity, which also tracks the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && bButton; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && bButtonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && bButtonUp; }
		/// <summary>
		/// No touches ever exist in this stub, unlike Unity, which reports the device's touches.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { return new Touch(); }
	}

	public enum EventType { MouseDown, MouseUp, KeyDown, KeyUp, Repaint, Layout, keyDown = KeyDown }

	public class Event
	{
		public static Event current;
		public EventType type = EventType.Repaint;
		public KeyCode keyCode;
		public Vector2 mousePosition;
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIContent
	{
		public string text, tooltip;
		public Texture image;
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	// What one GUI call drew: its kind, its text or texture name, and where.
	public class GUIControl
	{
		public string sKind, sText, sName, sTooltip;
		public Rect rect;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static int depth;
		public static string tooltip = "";
		internal static List<GUIControl> controls = new List<GUIControl>();
		internal static List<string> lastNames = new List<string>();
		internal static string sFocused = "";
		internal static bool bClickUsed;
		static string sNextName;

		static Vector2 MouseGUI { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

		static GUIControl Record(string sKind, string sText, Rect r, string sTip)
		{
			GUIControl c = new GUIControl();
			c.sKind = sKind; c.sText = sText; c.rect = r; c.sTooltip = sTip; c.sName = sNextName;
			sNextName = null;
			controls.Add(c);
			if (!string.IsNullOrEmpty(sTip) && r.Contains(MouseGUI)) tooltip = sTip;
			return c;
		}
		static string Named(Texture t) { return t == null ? "(none)" : t.name; }
		static bool TakeClick(Rect r)
		{
			Event e = Event.current;
			if (bClickUsed || e == null || e.type != EventType.MouseDown || !r.Contains(e.mousePosition)) return false;
			bClickUsed = true;
			return true;
		}

		/// <summary>
		/// Returns true on the mouse-down event here, unlike Unity, where a button reports its
		/// click when the mouse is released over it.
		/// </summary>
		public static bool Button(Rect r, string text) { Record("Button", text, r, null); return TakeClick(r); }
		public static bool Button(Rect r, GUIContent content) { Record("Button", content.text, r, content.tooltip); return TakeClick(r); }
		public static void Label(Rect r, string text) { Record("Label", text, r, null); }
		public static void Label(Rect r, GUIContent content) { Record("Label", content.text, r, content.tooltip); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Record("Label", Named(image), r, null); }
		public static void DrawTexture(Rect r, Texture image) { Record("Texture", Named(image), r, null); }
		/// <summary>
		/// The scale mode and alpha flag are ignored here, while Unity draws by them.
		/// </summary>
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { DrawTexture(r, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { DrawTexture(r, image); }

		public static float HorizontalSlider(Rect r, float value, float min, float max)
		{
			Record("Slider", value.ToString("0.00"), r, null);
			if (!TakeClick(r)) return value;
			float t = (Event.current.mousePosition.x - r.x) / r.width;
			return min + (max - min) * t;
		}

		public static void SetNextControlName(string sName) { sNextName = sName; }
		public static string GetNameOfFocusedControl() { return sFocused; }

		// A name that no control carries, this frame so far or the last, focuses nothing.
		public static void FocusControl(string sName)
		{
			bool bFound = lastNames.Contains(sName);
			foreach (GUIControl c in controls) bFound |= c.sName == sName;
			sFocused = bFound ? sName : "";
		}
	}
}
