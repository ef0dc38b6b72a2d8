// Stand-ins for UnityEngine's rendering, audio, particle and animation parts: they keep their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		// parameter name (integers: "name=value"; "@enable": the object becomes active) -> messages ("A;B:arg") sent to the GameObject when it is set (stands in for animation events)
		internal Dictionary<string, string> events = new Dictionary<string, string>();
		public float speed = 1f;
		public string currentState { get; private set; }

		internal void Fire(string name)
		{
			string message;
			if (events.TryGetValue(name, out message))
				foreach (string m in message.Split(';')) EngineHost.QueueAnimEvent(this, m, name == "@enable");
		}
		T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		public void SetBool(string name, bool value) { parameters[name] = value; if (value) Fire(name); }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetTrigger(string name) { parameters[name] = true; Fire(name); }
		public void SetInteger(string name, int value) { parameters[name] = value; Fire(name + "=" + value); }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		/// <summary>
		/// Play only records the state name; no animation is evaluated, unlike Unity.
		/// </summary>
		public void Play(string stateName) { currentState = stateName; }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop, playOnAwake = true;
		bool playing;
		double started;

		// a non-looping clip ends after its length
		public bool isPlaying { get { return playing && clip != null && (loop || Time.timeD - started < clip.length); } }
		public void Play() { playing = true; started = Time.timeD; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		internal override void OnEngineAwake() { if (playOnAwake && clip != null) Play(); }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop, playOnAwake = true;
		bool playing;
		double started;
		float stoppedAt;

		public bool isPlaying { get { return playing && (loop || Time.timeD - started < duration); } }
		// seconds into the current cycle (stops at duration when not looping)
		public float time
		{
			get
			{
				if (!playing) return stoppedAt;
				float e = (float)(Time.timeD - started);
				return loop ? Mathf.Repeat(e, duration) : Mathf.Min(e, duration);
			}
		}
		public void Play() { if (!playing) { playing = true; started = Time.timeD - stoppedAt; } }
		public void Stop() { if (playing) { playing = false; stoppedAt = 0; } }
		internal override void OnEngineAwake() { if (playOnAwake) Play(); }
	}

	public class Material : Object
	{
		/// <summary>
		/// SetPass does nothing and always reports success, unlike Unity, which sets up the
		/// material's shader pass for drawing.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public static class GL
	{
		public const int QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
	}
}
