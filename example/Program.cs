// The start: plays the host's part that Unity's player has. It loads scene 0, reads commands, one a
// line, runs frames with that input and prints the engine's log and what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		int data = Array.IndexOf(args, "--data");
		if (data >= 0) Host.SetSaveFolder(args[data + 1]);
		Game game = new Game(Console.Out);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) game.Run(line);
	}
}

public class Game
{
	readonly TextWriter output;
	readonly HashSet<string> held = new HashSet<string>();
	Vector3 mouse = new Vector3(960, 540, 0);

	public Game(TextWriter output, int scene = 0)
	{
		this.output = output;
		Host.Reset();
		Scenes.Register();
		Host.LoadScene(scene);
		frame();
	}

	static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>One command; each is one frame of input unless it says how many.</summary>
	public void Run(string line)
	{
		if (line.Contains('#')) line = line.Substring(0, line.IndexOf('#'));
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "wait": for (int i = 0; i < int.Parse(words[1]); i++) frame(); break;
			case "move": mouse = new Vector3(number(words[1]), number(words[2]), 0); frame(); break;
			case "point": mouse = centre(rest) ?? mouse; frame(); break;
			case "click": case "rclick":
				if (rest != "") mouse = centre(rest) ?? mouse;
				hold(words[0] == "click" ? "mouse 0" : "mouse 1", 1);
				break;
			case "key": hold(rest, 1); break;
			case "hold": hold(string.Join(" ", words.Skip(1).SkipLast(1)), int.Parse(words.Last())); break;
			case "look": frame(new Vector2(number(words[1]), number(words[2]))); break;
			case "type": foreach (char c in line.Substring(line.IndexOf("type") + 5)) frame(default, c.ToString()); break;
			case "show": show(); break;
			default: output.WriteLine("unknown command: " + line); break;
		}
	}

	/// <summary>Held for that many frames, then let go in the next; "a+b" holds both.</summary>
	void hold(string keys, int frames)
	{
		held.UnionWith(keys.Split('+'));
		for (int i = 0; i < frames; i++) frame();
		held.ExceptWith(keys.Split('+'));
		frame();
	}

	void frame(Vector2 mouseDelta = default, string typed = "")
	{
		if (Host.quit) return;
		Host.SetInput(held, mouse, mouseDelta, typed);
		Host.Frame();
		printLog();
	}

	void printLog()
	{
		foreach (string line in Host.TakeLog()) output.WriteLine(line);
	}

	Vector3? centre(string name)
	{
		RectTransform rect = GameObject.Find(name)?.transform as RectTransform;
		if (rect == null)
		{
			output.WriteLine("no UI element " + name);
			return null;
		}
		Vector3[] corners = new Vector3[4];
		rect.GetWorldCorners(corners);
		return (corners[0] + corners[2]) / 2;
	}

	/// <summary>A Text or Image that is enabled, not transparent, non-zero in size and under enabled canvases.</summary>
	static bool visible(Behaviour element, out Vector3[] corners)
	{
		corners = new Vector3[4];
		if (!(element.transform is RectTransform rect) || !element.enabled) return false;
		rect.GetWorldCorners(corners);
		if (corners[2].x - corners[0].x == 0 || corners[2].y - corners[0].y == 0) return false;
		for (Transform t = rect; t != null; t = t.parent)
			if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return false;
		return true;
	}

	static string rect(Vector3[] c)
	{
		return string.Format(CultureInfo.InvariantCulture, "at ({0:F0}, {1:F0}) size {2:F0} x {3:F0}", c[0].x, c[0].y, c[2].x - c[0].x, c[2].y - c[0].y);
	}

	void show()
	{
		output.WriteLine("scene " + Application.loadedLevel + ", timeScale " + Time.timeScale + ", cursor " + Cursor.lockState + (Cursor.visible ? " visible" : " hidden"));
		foreach (GameObject g in Host.Objects())
		{
			if (g.GetComponent<Text>() is Text t && t.text != "" && t.color.a > 0 && visible(t, out Vector3[] at))
				output.WriteLine("  text " + g.name + " \"" + t.text.Replace("\n", "\\n") + "\" " + t.color + " " + rect(at));
			if (g.GetComponent<Image>() is Image i && i.color.a > 0 && visible(i, out at))
				output.WriteLine("  image " + g.name + (i.sprite == null ? "" : " showing " + i.sprite.name) + " " + i.color + " " + rect(at));
			Renderer r = g.GetComponent<Renderer>();
			Light light = g.GetComponent<Light>();
			if (r != null || light != null)
				output.WriteLine("  object " + g.name + " at " + g.transform.position + (g.transform.eulerAngles == Vector3.zero ? "" : " rotation " + g.transform.eulerAngles)
					+ (r == null ? "" : string.Concat(r.material.textureOffsets.Values.Select(o => string.Format(CultureInfo.InvariantCulture, " texture offset ({0:F3}, {1:F3})", o.x, o.y))))
					+ " " + (r is SpriteRenderer s ? s.color : r?.material.color ?? new Color(1, 1, 1))
					+ (r == null || r.enabled ? "" : " (renderer off)") + (light == null || light.enabled ? "" : " (light off)"));
			foreach (AudioSource a in g.GetComponents<AudioSource>().Where(a => a.isPlaying))
				output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  sound {0}: {1} at volume {2:F2}", g.name, a.clip.name, a.volume));
		}
		foreach ((Rect r, string text) in Host.textFields)
			output.WriteLine("  text field " + r + " \"" + text + "\"");
		GameObject player = GameObject.Find("Player");
		if (player != null) output.WriteLine("  Player at " + player.transform.position);
	}
}
