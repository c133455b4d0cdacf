using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One run of the example's game, with its own save folder, driven by the example's commands.</summary>
public class Play
{
	public readonly StringWriter output = new StringWriter();
	public readonly string folder;
	readonly Game game;

	public Play(int scene = 0, string saveFolder = null)
	{
		folder = saveFolder ?? Directory.CreateTempSubdirectory().FullName;
		Host.SetSaveFolder(folder);
		game = new Game(output, scene);
	}

	/// <summary>Runs the commands and fails on any exception a script threw.</summary>
	public Play Run(params string[] commands)
	{
		foreach (string command in commands) game.Run(command);
		Assert.DoesNotContain("exception", output.ToString());
		return this;
	}

	/// <summary>Frames with these keys held, without letting them go.</summary>
	public Play Frames(int count, params string[] held)
	{
		for (int i = 0; i < count; i++) Look(0, 0, held);
		return this;
	}

	/// <summary>One frame with the mouse moved by dx, dy and these keys held.</summary>
	public Play Look(float dx, float dy, params string[] held)
	{
		Host.SetInput(held, new Vector3(960, 540, 0), new Vector2(dx, dy), "");
		Host.Frame();
		output.WriteLine(string.Join("\n", Host.TakeLog()));
		return Run();
	}

	public static Vector3 Player { get { return GameObject.Find("Player").transform.position; } }

	public string Show()
	{
		int start = output.ToString().Length;
		Run("show");
		return output.ToString().Substring(start);
	}

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<Text>(name).text; }
	public string SaveFile() { return File.ReadAllText(Directory.GetFiles(folder, "*.dat")[0]); }
}
