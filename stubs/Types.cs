// A plain stand-in for the Unity engine: its value types, input, preferences, resources and the
// components that the scripts read or set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Quaternion {
		/// <summary>
		/// This identity is a default struct whose components are all zero, unlike Unity's (0, 0,
		/// 0, 1); the Transform here only stores it.
		/// </summary>
		public static Quaternion identity;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float value => (float)random.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
	}

	public enum KeyCode {
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	// The host says which keys are down; a key is "down" on its first frame.
	public static class Input {
		public static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> last = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => down.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key) && !last.Contains(key);
	}

	// Kept in a file in the working directory, written by Save.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static void Load() {
			prefs = !File.Exists(file) ? new Dictionary<string, object>() : File.ReadAllLines(file).Select(l => l.Split('\t'))
				.ToDictionary(p => p[1], p => p[0] == "int" ? (object)int.Parse(p[2]) : p[2]);
		}

		public static void Save() {
			File.WriteAllLines(file, prefs.Select(p => (p.Value is int ? "int\t" : "string\t") + p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
	}

	// Prefabs and clips that the host registers; a prefab is kept out of the live scene.
	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, Object asset) {
			assets[path] = asset;
			if (asset is GameObject g) Engine.Remove(g);
		}

		public static Object Load(string path) => assets.GetValueOrDefault(path);
		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	public static class Screen {
		public static int width = 1920, height = 1080;
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public static class Application {
		public static void Quit() {
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	public class Camera : Component {
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public class Canvas : Component {
		public Camera worldCamera;
	}

	public class AudioClip : Object {}

	// In place of a speaker it prints each sound as it starts.
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;

		public void Play() => PlayOneShot(clip);
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip?.name + " " + volume);
	}

	public class Animator : Component {
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;
	}

	public class SpriteRenderer : Component {
		public bool flipX;
	}
}
