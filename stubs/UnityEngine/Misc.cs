// Stand-in for the Unity engine: animation clocks, renderers and materials, the camera's
// projection, input, time, screen, PlayerPrefs in memory, Application, Debug and silent audio.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationState
	{
		public float speed = 1;
		public WrapMode wrapMode;
		internal float time;
	}

	/// <summary>There is no art: any clip name plays, and a clip lasts one second of its own time.</summary>
	public class Animation : Component
	{
		public const float length = 1f;
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		AnimationState playing;

		public AnimationState this [string clip] {
			get {
				AnimationState s;
				if (!states.TryGetValue (clip, out s)) {
					s = new AnimationState ();
					states [clip] = s;
				}
				return s;
			}
		}

		public bool isPlaying { get { return playing != null; } }

		public void CrossFade (string clip)
		{
			playing = this [clip];
			playing.time = 0;
		}

		public void Stop ()
		{
			playing = null;
		}

		internal void Advance ()
		{
			if (playing == null) {
				return;
			}
			playing.time += Engine.step * Math.Abs (playing.speed);
			WrapMode mode = playing.wrapMode != WrapMode.Default ? playing.wrapMode : wrapMode;
			if (mode != WrapMode.Loop && playing.time >= length) {
				playing = null;
			}
		}

		internal static void StepAll ()
		{
			foreach (GameObject o in Engine.objects.ToArray ()) {
				Animation a = o.animation;
				if (a != null) {
					a.Advance ();
				}
			}
		}

		internal override Component CloneFor (GameObject owner)
		{
			Animation a = (Animation)base.CloneFor (owner);
			a.states = new Dictionary<string, AnimationState> ();
			a.playing = null;
			return a;
		}
	}

	public class Texture : Object
	{
		public Texture (string name) { this.name = name; }
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material () };

		internal override Component CloneFor (GameObject owner)
		{
			Renderer r = (Renderer)base.CloneFor (owner);
			r.materials = new Material[materials.Length];
			for (int i = 0; i < materials.Length; i++) {
				r.materials [i] = new Material ();
				r.materials [i].mainTexture = materials [i].mainTexture;
			}
			return r;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	/// <summary>A plain perspective camera looking along +z from its position; nothing is drawn.</summary>
	public class Camera : Component
	{
		public static Camera main {
			get {
				GameObject o = GameObject.FindWithTag ("MainCamera");
				return o == null ? null : o.GetComponent (typeof(Camera)) as Camera;
			}
		}
		public float fieldOfView = 60;

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			float dz = p.z - c.z;
			float f = Screen.height / 2f / (float)Math.Tan (fieldOfView * Math.PI / 360);
			return new Vector3 (Screen.width / 2f + (p.x - c.x) * f / dz, Screen.height / 2f + (p.y - c.y) * f / dz, dz);
		}

		public void Render ()
		{
		}
	}

	public class AudioSource : Component
	{
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) { }
	}

	public static class Debug
	{
		/// <summary>The host plays as a release build.</summary>
		public static bool isDebugBuild = false;

		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue)
		{
			int v;
			return ints.TryGetValue (key, out v) ? v : defaultValue;
		}
		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public enum SystemLanguage { English, French, German, Italian, Portuguese, Spanish }

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName { get { return Engine.scene; } }
		public static void LoadLevel (string name) { Engine.pending = name; }
		public static void Quit () { Engine.quit = true; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime { get { return Engine.step; } }
	}

	public enum KeyCode { None, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow, A, D, S, W }

	/// <summary>Keys are held by the host for a number of frames.</summary>
	public static class Input
	{
		public static Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int> ();

		public static bool GetKey (KeyCode key)
		{
			int n;
			return held.TryGetValue (key, out n) && n > 0;
		}

		public static bool GetKey (string name)
		{
			// Ball asks for "up", the engine's name of the up arrow.
			return GetKey (name == "up" ? KeyCode.UpArrow : (KeyCode)Enum.Parse (typeof(KeyCode), name, true));
		}

		public static void Hold (KeyCode key, int frames) { held [key] = frames; }

		internal static void EndFrame ()
		{
			foreach (KeyCode k in new List<KeyCode> (held.Keys)) {
				held [k] -= 1;
			}
		}
	}
}
