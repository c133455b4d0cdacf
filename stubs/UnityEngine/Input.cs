// Stand-in of the Unity engine (Unity itself is not rebuilt): keyboard and mouse input as the host
// sets it each frame, the input axes of ProjectSettings/InputManager.asset, and GUI.TextField.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Return, Escape, P, T }

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		static Vector2 mouseDelta;
		static List<Dictionary<string, string>> axes;

		public static Vector3 mousePosition { get; private set; }
		public static string inputString { get; private set; } = "";

		internal static void reset()
		{
			held = new HashSet<string>();
			before = new HashSet<string>();
			mouseDelta = new Vector2(0, 0);
			mousePosition = Vector3.zero;
			inputString = "";
		}

		internal static void set(IEnumerable<string> keys, Vector3 mouse, Vector2 delta, string typed)
		{
			held = new HashSet<string>(keys);
			mousePosition = mouse;
			mouseDelta = delta;
			inputString = typed + (down("backspace") ? "\b" : "");
		}

		internal static void endFrame()
		{
			before = new HashSet<string>(held);
			mouseDelta = new Vector2(0, 0);
			inputString = "";
		}

		static string keyName(KeyCode key) { return key.ToString().ToLowerInvariant(); }
		static bool down(string key) { return held.Contains(key) && !before.Contains(key); }
		static bool up(string key) { return !held.Contains(key) && before.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return down(keyName(key)); }
		public static bool GetKeyUp(KeyCode key) { return up(keyName(key)); }
		public static bool GetKeyUp(string name) { return up(name); }
		internal static bool GetMouseButtonDown(int button) { return down("mouse " + button); }
		public static bool GetMouseButtonUp(int button) { return up("mouse " + button); }

		/// <summary>The axes named name in InputManager.asset, each a map of its settings.</summary>
		static IEnumerable<Dictionary<string, string>> axesNamed(string name)
		{
			if (axes == null)
			{
				axes = new List<Dictionary<string, string>>();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "InputManager.asset")))
				{
					string entry = line.Trim();
					if (entry.StartsWith("- ")) axes.Add(new Dictionary<string, string>());
					int colon = entry.IndexOf(':');
					if (axes.Count > 0 && colon > 0) axes[axes.Count - 1][entry.TrimStart('-', ' ').Split(':')[0]] = entry.Substring(colon + 1).Trim();
				}
			}
			return axes.Where(a => a.GetValueOrDefault("m_Name") == name);
		}

		static bool anyButton(string axis, Func<string, bool> test)
		{
			return axesNamed(axis).Any(a => new[] { "positiveButton", "altPositiveButton" }.Any(k => a.GetValueOrDefault(k, "") != "" && test(a[k])));
		}

		public static bool GetButton(string axis) { return anyButton(axis, held.Contains); }
		public static bool GetButtonDown(string axis) { return anyButton(axis, down); }
		public static bool GetButtonUp(string axis) { return anyButton(axis, up); }

		/// <summary>Type 0 is keys or mouse buttons (-1, 0 or 1), type 1 mouse movement times the sensitivity.</summary>
		public static float GetAxisRaw(string axis)
		{
			float value = 0;
			foreach (Dictionary<string, string> a in axesNamed(axis))
			{
				if (a.GetValueOrDefault("type") == "1")
				{
					value += (a.GetValueOrDefault("axis") == "1" ? mouseDelta.y : mouseDelta.x) * float.Parse(a["sensitivity"], System.Globalization.CultureInfo.InvariantCulture);
					continue;
				}
				if (new[] { "positiveButton", "altPositiveButton" }.Any(k => held.Contains(a.GetValueOrDefault(k, "")))) value += 1;
				if (new[] { "negativeButton", "altNegativeButton" }.Any(k => held.Contains(a.GetValueOrDefault(k, "")))) value -= 1;
			}
			return value;
		}

		/// <summary>No smoothing: the same as GetAxisRaw.</summary>
		public static float GetAxis(string axis) { return GetAxisRaw(axis); }
	}

	public static class GUI
	{
		internal static Rect? focus;

		/// <summary>rect counts from the top left; a left click inside gives it the keyboard, a click elsewhere takes it away.</summary>
		public static string TextField(Rect rect, string text)
		{
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (Input.GetMouseButtonDown(0))
			{
				if (rect.Contains(mouse)) focus = rect;
				else if (focus.Equals(rect)) focus = null;
			}
			if (focus.Equals(rect))
				foreach (char c in Input.inputString)
				{
					if (c == '\b') text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
					else if (c != '\n' && c != '\r') text += c;
				}
			Host.textFields.Add((rect, text));
			return text;
		}
	}
}
