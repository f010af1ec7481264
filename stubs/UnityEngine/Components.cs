// Stand-in for Unity's drawing, sound and physics-facing classes: no renderer, no audio output,
// no physics. Drawing records what the last repaint drew; sound records what played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		public HideFlags hideFlags;
	}

	public partial class Texture : Object
	{
		/// <summary>
		/// Every texture reports 64 by 64 here, while in Unity these are the image's own size.
		/// </summary>
		public int width = 64, height = 64;
		public Texture(string name) { this.name = name; }
	}

	public partial class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public partial class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public partial class GUIStyle
	{
		public TextAnchor alignment;
		public Font font;
	}

	public static partial class GUI
	{
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static List<(int depth, string what)> drawing = new List<(int, string)>();
		/// <summary>What the last repaint drew, back to front: label text or texture name, with its screen rectangle.</summary>
		public static List<string> drawn { get; private set; } = new List<string>();

		internal static void BeginRepaint() { drawing = new List<(int, string)>(); Event.current = new Event { type = EventType.Repaint }; }
		internal static void EndRepaint()
		{
			foreach (GUIText t in (GUIText[])Object.FindObjectsOfType(typeof(GUIText)))
				if (t.enabled) drawing.Add((0, t.name + ": text \"" + t.text + "\" at " + t.transform.position));
			var sorted = new List<(int depth, string what)>(drawing);
			var stable = new List<int>();
			for (int i = 0; i < sorted.Count; i++) stable.Add(i);
			stable.Sort((a, b) => sorted[a].depth != sorted[b].depth ? sorted[b].depth.CompareTo(sorted[a].depth) : a.CompareTo(b));
			drawn = stable.ConvertAll(i => sorted[i].what);
			Event.current = new Event { type = EventType.Layout };
		}
		internal static void Reset() { depth = 0; matrix = Matrix4x4.identity; drawn = new List<string>(); }

		internal static void Record(string what, Rect r)
		{
			if (Event.current.type != EventType.Repaint) return;
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.xMax, r.yMax, 0));
			drawing.Add((depth, PlayerLoop.current?.name + ": " + what + " at " + new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y))));
		}

		public static void Label(Rect position, string text) { Record("label \"" + text + "\"", position); }
		/// <summary>
		/// Unlike Unity, the style is ignored here, so its alignment and font change nothing.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void DrawTexture(Rect position, Texture image) { if (image != null) Record("texture " + image.name, position); }
	}

	public static partial class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect) { DrawTexture(screenRect, texture, sourceRect, 0, 0, 0, 0); }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat = null)
		{
			if (texture != null) GUI.Record("texture " + texture.name, screenRect);
		}
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color, Material mat = null)
		{
			// The color is dropped in this stub, unlike Unity, where it tints the drawn texture.
			DrawTexture(screenRect, texture, sourceRect, leftBorder, rightBorder, topBorder, bottomBorder, mat);
		}
	}

	public partial class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
	}

	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera)))
				{
					if (!c.enabled) continue;
					// If no enabled camera is tagged MainCamera, this stub returns the first
					// enabled camera, while Unity returns null.
					if (c.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }
		float halfHeight { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = transform.localToWorldMatrix.inverse.MultiplyPoint(p);
			return new Vector3((v.x / (v.z * halfHeight * aspect) + 1) / 2, (v.y / (v.z * halfHeight) + 1) / 2, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			var dir = new Vector3((s.x / Screen.width * 2 - 1) * halfHeight * aspect, (s.y / Screen.height * 2 - 1) * halfHeight, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	public partial class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>What played since the host last cleared it.</summary>
		public static readonly List<string> played = new List<string>();

		string Sound { get { return clip != null ? clip.name : name; } }
		public void Play() { isPlaying = true; played.Add(Sound + (loop ? " (loop)" : "")); }
		public void Stop() { if (isPlaying) played.Add(Sound + " stopped"); isPlaying = false; }
	}

	public partial class AnimationState
	{
		public string name;
		public float speed = 1;
	}

	public partial class Animation : Behaviour, System.Collections.IEnumerable
	{
		/// <summary>The clips of this animation, set by the scene.</summary>
		public List<AnimationState> states = new List<AnimationState>();
		public bool isPlaying { get; private set; }
		internal override void CloneState() { states = states.ConvertAll(s => new AnimationState { name = s.name, speed = s.speed }); }

		public bool Play() { return Play(states.Count > 0 ? states[0].name : null); }
		/// <summary>
		/// Any non-null name succeeds here and nothing animates, even a name missing from states;
		/// Unity returns false for a clip it doesn't hold.
		/// </summary>
		public bool Play(string clip) { if (clip == null) return false; isPlaying = true; return true; }
		public System.Collections.IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public partial class ParticleEmitter : Component
	{
		public bool emit;
	}

	public partial class ParticleAnimator : Component
	{
		public Vector3 force;
	}

	public partial class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		/// <summary>
		/// Velocity changes at once by force times fixedDeltaTime, with no mass, unlike Unity,
		/// which divides by mass and applies the force in the next physics step.
		/// </summary>
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
	}

	public partial class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public partial class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}

	public partial class Renderer : Component
	{
		public bool enabled = true;
	}

	public partial class MeshRenderer : Renderer { }

	/// <summary>Unity's bridge to Java classes; the game only declares a field of this type.</summary>
	public partial class AndroidJavaClass { }
}
