// Stand-in for Unity's engine (UnityEngine): the components, assets, physics and GUI that src/ uses.
// Nothing is drawn or heard: a sound is a line of text, the GUI's text is kept in Engine.ScreenText.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) =>
			Engine.Print("sound " + (clip ? clip.name : "(none)") + (volumeScale != 1 ? " volume " + volumeScale : ""));

		public void Play() => PlayOneShot(clip, volume);
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	// A sphere about its object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public struct Particle
	{
		public Vector3 position;
		public float energy;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		Particle[] held = new Particle[0];

		public Particle[] particles
		{
			get => (Particle[])held.Clone();
			set => held = (Particle[])value.Clone();
		}

		public int particleCount => held.Length;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class AnimationClip : Object
	{
	}

	public class GUIStyle
	{
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public enum ScaleMode
	{
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// The nearest collider that the segment enters; one that holds `from` is passed over.
		public static bool Linecast(Vector3 from, Vector3 to, out RaycastHit hit)
		{
			hit = default;
			float best = 2;
			Vector3 d = to - from;
			foreach (Collider c in Engine.All<Collider>())
			{
				Vector3 m = from - c.transform.position;
				float r2 = c.radius * c.radius, a = Vector3.Dot(d, d), b = Vector3.Dot(m, d);
				float disc = b * b - a * (m.sqrMagnitude - r2);
				if (m.sqrMagnitude <= r2 || disc < 0)
					continue;
				float t = (-b - (float)System.Math.Sqrt(disc)) / a;
				if (t >= 0 && t <= 1 && t < best)
				{
					best = t;
					hit.transform = c.transform;
				}
			}
			return best <= 1;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin;
		static Vector2 offset;

		public delegate void WindowFunction(int id);

		// Draws the window's contents with positions relative to it.
		public static Rect Window(int id, Rect rect, WindowFunction func, string title)
		{
			Engine.ScreenText.Add(title);
			Vector2 outer = offset;
			offset = new Vector2(outer.x + rect.x, outer.y + rect.y);
			func(id);
			offset = outer;
			return rect;
		}

		public static void Box(Rect position, string text) => Engine.ScreenText.Add(text);

		/// <summary>
		/// Only the text is kept and the rectangle is ignored, whereas Unity draws the label there.
		/// </summary>
		public static void Label(Rect position, string text) => Engine.ScreenText.Add(text);

		public static bool Button(Rect position, string text)
		{
			Engine.ScreenText.Add(text);
			return Clicked(position);
		}

		public static bool Button(Rect position, Texture image) => Clicked(position);

		static bool Clicked(Rect r) => Input.click is Vector2 c
			&& c.x >= offset.x + r.x && c.x < offset.x + r.x + r.width
			&& c.y >= offset.y + r.y && c.y < offset.y + r.y + r.height;

		/// <summary>
		/// Draws and records nothing, unlike Unity, which draws the texture in the rectangle.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
		}

		/// <summary>
		/// Does nothing, so windows never move, whereas Unity lets the user drag the window by that
		/// area.
		/// </summary>
		public static void DragWindow(Rect position)
		{
		}
	}
}
