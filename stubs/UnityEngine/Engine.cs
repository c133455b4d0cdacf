// Stand-in of the Unity engine (Unity itself is not rebuilt): Application, Time, Screen, Cursor,
// Debug, JsonUtility and Random.
using System;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get { return Host.persistentDataPath(); } }

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(int index) { Host.pendingLevel = index; }

		public static void Quit()
		{
			Host.quit = true;
			Host.Log("quit");
		}

		public static void OpenURL(string url) { Host.Log("URL opened: " + url); }

		/// <summary>No renderer is rebuilt: writes a blank PNG of the screen's size.</summary>
		public static void CaptureScreenshot(string filename)
		{
			int w = Screen.width, h = Screen.height;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < h; y++) z.Write(new byte[1 + 3 * w]);
			using (var png = new BinaryWriter(File.Create(filename)))
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				byte[] header = new byte[13];
				bigEndian(header, 0, w);
				bigEndian(header, 4, h);
				header[8] = 8;
				header[9] = 2;
				chunk(png, "IHDR", header);
				chunk(png, "IDAT", raw.ToArray());
				chunk(png, "IEND", new byte[0]);
			}
			Host.Log("screenshot written: " + filename);
		}

		static void bigEndian(byte[] b, int at, int v)
		{
			for (int i = 0; i < 4; i++) b[at + i] = (byte)(v >> (24 - 8 * i));
		}

		static void chunk(BinaryWriter png, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			bigEndian(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			bigEndian(b, 8 + data.Length, (int)~crc);
			png.Write(b);
		}
	}

	/// <summary>The game asks for 60 frames a second, so each frame is timeScale / 60 seconds.</summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		public static int width { get; } = 1920;
		public static int height { get; } = 1080;
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }
		public static bool visible { get; set; } = true;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }

		/// <summary>Draws only in Unity's editor, so nothing here.</summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Public fields only, as JsonUtility.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static float value { get { return (float)random.NextDouble(); } }
	}
}
