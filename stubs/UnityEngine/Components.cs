// Stand-in of the Unity engine (Unity itself is not rebuilt): components that only hold state, and
// audio that plays for a clip's length. No renderer or sound device is rebuilt.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Canvas : Behaviour { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The live camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Host.Objects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class Light : Behaviour { }

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
		public readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

		/// <summary>Only the main colour is kept; no renderer reads the others.</summary>
		public void SetColor(string name, Color value)
		{
			if (name == "_Color") color = value;
		}

		public void SetTextureOffset(string name, Vector2 value) { textureOffsets[name] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Sprite : Object { }

	public class GUIText : Behaviour { }

	public class ParticleSystem : Component
	{
		public int maxParticles = 1000;
		public bool enableEmission = true;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays until the clip's length has run out, or while it loops; each Play is logged.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		float startTime;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startTime < clip.length); } }

		public void Play()
		{
			playing = true;
			startTime = Time.time;
			Host.Log("sound played: " + name + " " + (clip == null ? "(no clip)" : clip.name));
		}

		public void Stop() { playing = false; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
		public int fontSize = 14;
	}
}
