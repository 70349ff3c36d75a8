// Stand-in for the Unity engine: renderers, materials, textures, sound, particles, lights and animations,
// plain holders of state, for there is no renderer or sound device.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(0, 0); }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { return scales.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(1, 1); }
		public void SetVector(string propertyName, Vector4 vector) { vectors[propertyName] = vector; }
		public Vector4 GetVector(string propertyName) { return vectors.TryGetValue(propertyName, out Vector4 v) ? v : new Vector4(0, 0, 0, 0); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mMaterial = new Material();
		/// <summary>
		/// The same instance backs material and sharedMaterial here. In Unity, reading material
		/// gives the renderer its own copy of the shared one.
		/// </summary>
		public Material material { get { return mMaterial; } set { mMaterial = value; } }
		public Material sharedMaterial { get { return mMaterial; } set { mMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		readonly Color[] pixels;
		public readonly int width, height;
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		/// <summary>
		/// Does nothing here, since pixels are read straight from the array. Unity's Apply uploads
		/// SetPixel changes to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		internal static readonly List<AudioClip> clipsAtPoint = new List<AudioClip>();
		internal readonly List<AudioClip> oneShots = new List<AudioClip>();
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		/// <summary>
		/// volumeScale is ignored here, whereas Unity scales the one-shot's loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { clipsAtPoint.Add(clip); }
	}

	/// <summary>Plays from the start, as a system that plays on awake.</summary>
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float duration { get; set; } = 5f;
		public bool isPlaying { get; private set; } = true;
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour { }

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		string playing;

		public bool Play()
		{
			if (clip == null) return false;
			playing = clip.name;
			return true;
		}
		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}
		public bool IsPlaying(string name) { return playing == name; }
	}
}
