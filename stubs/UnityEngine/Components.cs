// Stand-in for Unity's engine API (Camera, renderers, textures, audio, Animator, legacy Animation,
// inspector attributes), written from the game's callers. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Screen = (world - camera position) * height / (2 * orthographicSize) + screen centre.</summary>
	public sealed class Camera : Behaviour
	{
		/// <summary>Made with new, as in Unity it is not a live object (== null) but has a transform and a name.</summary>
		public Camera() { if (gameObject is null) Borrow(new GameObject("", true)); }
		/// <summary>
		/// The default size here is 1, while a new Unity camera starts with an orthographic size of
		/// 5.
		/// </summary>
		public float orthographicSize { get; set; } = 1;
		public bool orthographic { get; set; } = true;
		public float depth { get; set; }
		public static Camera[] allCameras => World.behaviours.OfType<Camera>().Where(c => c.live).ToArray();
		public static int allCamerasCount => allCameras.Length;
		public static Camera main => allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? allCameras.FirstOrDefault();
		float Scale => Screen.height / (2 * orthographicSize);
		/// <summary>
		/// The orthographic flag, rotation and field of view are ignored, so every camera maps
		/// points as an unrotated orthographic one, unlike Unity, which uses the camera's real
		/// projection.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var d = p - transform.position;
			return new Vector3(Screen.width / 2f + d.x * Scale, Screen.height / 2f + d.y * Scale, d.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) =>
			transform.position + new Vector3((s.x - Screen.width / 2f) / Scale, (s.y - Screen.height / 2f) / Scale, s.z);
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Bounds bounds { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class Sprite : Object { }
	public sealed class AudioClip : Object { }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444, RGB24, RGBA32, ARGB32 }

	/// <summary>Keeps its size and the bytes loaded; ReadPixels and Apply are recorded.</summary>
	public sealed class Texture2D : Texture
	{
		internal byte[] data;
		internal Rect? readRect;
		internal int applied;
		Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		public TextureFormat format { get; } = TextureFormat.RGBA32;
		/// <summary>
		/// The bytes are only stored: width and height stay as constructed and any non-empty array
		/// counts as success, whereas Unity decodes PNG or JPG data, resizes the texture and
		/// returns false on data it cannot decode.
		/// </summary>
		public bool LoadImage(byte[] bytes) { data = bytes; return bytes != null && bytes.Length > 0; }
		/// <summary>
		/// No pixels are copied; only the source rectangle is kept, while Unity reads the screen
		/// into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) => readRect = source;
		public void Apply() => applied++;
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }

	/// <summary>Play writes a line naming the clip and its settings.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public int priority { get; set; } = 128;
		public bool playOnAwake { get; set; } = true;
		public bool bypassEffects { get; set; }
		public bool bypassListenerEffects { get; set; }
		public bool bypassReverbZones { get; set; }
		public bool ignoreListenerPause { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public float minDistance { get; set; } = 1;
		public float maxDistance { get; set; } = 500;
		public float dopplerLevel { get; set; } = 1;
		public float pan { get; set; }
		public float panLevel { get; set; } = 1;
		public float spread { get; set; }
		public float time { get; set; }
		public int timeSamples { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
		public bool isPlaying { get; private set; }

		void OnEnable() { if (playOnAwake && clip is not null) Play(); }
		void OnDisable() => isPlaying = false;
		public void Play()
		{
			isPlaying = true;
			Debug.Log(string.Format(CultureInfo.InvariantCulture, "AudioSource.Play: clip={0} volume={1} pitch={2} loop={3} mute={4}",
				clip is null ? "null" : clip.name, volume, pitch, loop, mute));
		}
		public void PlayOneShot(AudioClip c, float volumeScale = 1) =>
			Debug.Log(string.Format(CultureInfo.InvariantCulture, "AudioSource.PlayOneShot: clip={0} volume={1}", c is null ? "null" : c.name, volume * volumeScale));
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
	}

	/// <summary>Records the triggers set, in order.</summary>
	public sealed class Animator : Behaviour
	{
		public List<string> triggers = new List<string>();
		/// <summary>
		/// The trigger name is only appended, and no state machine or transition runs, unlike
		/// Unity.
		/// </summary>
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public enum AnimationBlendMode { Blend, Additive }

	public sealed class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public AnimationBlendMode blendMode { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1;
		public float length => clip.length;
		internal float lastTime = -1;
	}

	/// <summary>Legacy Animation: plays one clip at a time on the stand-in clock, setting the transform values its curves name and sending its events.</summary>
	public sealed class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] AnimationState playing;
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
		public bool isPlaying => playing != null;
		public bool IsPlaying(string name) => playing != null && playing.name == name;
		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip, name = newName };
		public bool Play(string name)
		{
			if (!states.TryGetValue(name, out var s)) { Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			playing = s;
			s.time = 0;
			s.lastTime = -1;
			return true;
		}
		public void Stop() => playing = null;

		internal void Advance(float dt)
		{
			var s = playing;
			if (s == null) return;
			float len = s.clip.length;
			// A clip always plays once, clamps at its end and then stops, since this stub has no
			// wrap mode, while Unity's legacy Animation can loop or ping-pong.
			s.time = Math.Min(s.time + dt * s.speed, len);
			foreach (var (path, prop, curve) in s.clip.curves)
			{
				var t = path == "" ? transform : transform.Find(path);
				if (t is not null) SetProperty(t, prop, curve.Evaluate(s.time));
			}
			foreach (var e in s.clip.events.Where(e => e.time > s.lastTime && e.time <= s.time).OrderBy(e => e.time).ToList())
			{
				if (e.objectReferenceParameter is not null) World.SendMessage(gameObject, e.functionName, e.objectReferenceParameter, true, e.messageOptions);
				else if (e.stringParameter != null) World.SendMessage(gameObject, e.functionName, e.stringParameter, true, e.messageOptions);
				else World.SendMessage(gameObject, e.functionName, null, false, e.messageOptions);
			}
			s.lastTime = s.time;
			if (s.time >= len && playing == s) playing = null;
		}

		static void SetProperty(Transform t, string prop, float v)
		{
			if (prop.StartsWith("m_")) prop = char.ToLowerInvariant(prop[2]) + prop.Substring(3);
			var parts = prop.Split('.');
			Vector3 vec = parts[0] == "localPosition" ? t.localPosition : parts[0] == "localScale" ? t.localScale : t.localEulerAngles;
			if (parts[1] == "x") vec.x = v; else if (parts[1] == "y") vec.y = v; else vec.z = v;
			if (parts[0] == "localPosition") t.localPosition = vec;
			else if (parts[0] == "localScale") t.localScale = vec;
			else t.localEulerAngles = vec;
		}
	}

	public sealed class AnimationClip : Object
	{
		internal List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public bool legacy { get; set; } = true;
		public float length => curves.SelectMany(c => c.curve.keys).Select(k => k.time).Concat(events.Select(e => e.time)).DefaultIfEmpty(0).Max();
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves.RemoveAll(c => c.path == relativePath && c.property == propertyName);
			if (curve != null) curves.Add((relativePath, propertyName, curve));
		}
		public void AddEvent(AnimationEvent evt) => events.Add(evt);
	}

	/// <summary>Evaluated linearly between keys, held flat outside them.</summary>
	public sealed class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
		public int length => keys.Length;
		/// <summary>
		/// Tangents are ignored and values are interpolated linearly between keys, whereas Unity
		/// evaluates curves as Hermite splines using the in and out tangents.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					var a = keys[i - 1]; var b = keys[i];
					return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
