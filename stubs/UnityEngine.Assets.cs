// Stand-in for the engine's rendering, art and audio types. Nothing is drawn: materials, textures,
// sprites and clips hold a name and nothing else; renderers, cameras and particle systems keep the
// values the scripts set. An audio source prints "sound: NAME" for a clip it plays while not muted.
using System;

namespace UnityEngine
{
	public class Material : Object { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public sealed class AudioClip : Object { }

	public class Renderer : Component
	{
		Material[] materials = new Material[1];
		public bool enabled { get; set; } = true;
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		/// <summary>Reading gives a copy; the scripts change it and assign it back.</summary>
		public Material[] sharedMaterials { get { return (Material[])materials.Clone(); } set { materials = (Material[])value.Clone(); } }
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;

		/// <summary>Orthographic: screen pixels map onto the camera's view around its position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var p = transform.position;
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return new Vector3(p.x + (position.x / Screen.width * 2 - 1) * w, p.y + (position.y / Screen.height * 2 - 1) * h, p.z + position.z);
		}
	}

	public sealed class ParticleSystem : Component
	{
		public float duration { get; set; } = 1;
		/// <summary>Playback time; only Simulate moves it here.</summary>
		public float time { get; private set; }
		public void Play() { }
		public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Sound(clip);
		}

		public void PlayOneShot(AudioClip sound) { Sound(sound); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = clip != null; }

		void Sound(AudioClip sound)
		{
			if (!mute && sound != null) Engine.Print("sound: " + sound.name);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour { }
}
