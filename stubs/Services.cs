// Stand-in for the rest of the Unity engine that the game calls (UnityEngine): animation, particles,
// light and sound as plain state, Resources from the shipped folder, PlayerPrefs in memory, the
// console, the application, input and time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Animator : Behaviour {
		string state = "";

		/// <summary>
		/// Enters the state on the layer "Base", at once: there are no transitions.
		/// </summary>
		public void Play(string stateName){
			state = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex){
			return new AnimatorStateInfo("Base." + state);
		}

		public bool IsInTransition(int layerIndex){
			return false;
		}
	}

	public struct AnimatorStateInfo {
		readonly string fullName;

		public AnimatorStateInfo(string fullName){
			this.fullName = fullName;
		}

		public bool IsName(string name){
			return name == fullName;
		}
	}

	public class ParticleSystem : Component {
		public bool playOnAwake;
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	public class ParticleEmitter : Component {
		public bool emit;
		bool emitting;

		// Particles come out at the frame's end, only while emit is on then.
		internal void Emit(){
			if (emit && !emitting) Debug.Log(gameObject.name + " emits");
			emitting = emit;
		}
	}

	public class Light : Behaviour {
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float playedAt = float.NegativeInfinity;

		public void Play(){
			Debug.Log("Sound: " + clip.name);
			playedAt = Time.realtimeSinceStartup;
		}

		public bool isPlaying { get { return clip != null && Time.realtimeSinceStartup - playedAt < clip.length; } }
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>
		/// From the Resources folder the game ships: a .prefab is a blank inactive GameObject, a .txt
		/// a TextAsset; null when there is none.
		/// </summary>
		public static Object Load(string path){
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt")) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			if (!File.Exists(file + ".prefab")) return null;
			GameObject prefab = new GameObject(Path.GetFileName(path));
			prefab.SetActive(false);
			return prefab;
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue){
			object value;
			return prefs.TryGetValue(key, out value) ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value){
			prefs[key] = value;
		}

		public static float GetFloat(string key, float defaultValue){
			object value;
			return prefs.TryGetValue(key, out value) ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value){
			prefs[key] = value;
		}

		public static void DeleteAll(){
			prefs.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}

		public static void LogError(object message){
			Console.WriteLine("Error: " + message);
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>
		/// The level is switched at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name){
			Host.pendingLevel = name;
		}

		public static void Quit(){
			Host.quit = true;
		}
	}

	public static class Input {
		/// <summary>
		/// Fingers on the host's touch screen: the host sets it.
		/// </summary>
		public static int touchCount;
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}
}

namespace UnityEngine.UI {
	// Unity's UI namespace, which the game imports and does not use.
	static class Namespace {
	}
}

namespace UnityEngine.Events {
	// Unity's events namespace, which the game imports and does not use.
	static class Namespace {
	}
}
