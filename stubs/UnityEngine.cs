// Stand-in for the Unity engine's UnityEngine namespace, which is not on these machines: only the
// members the game's scripts call, plus what the player (example/) needs to lay out a scene.
// Nothing is drawn; what leaves the game prints one line on standard output, the log goes to
// standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public void SetActive (bool value) => activeSelf = value;

		public Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour script)
				Engine.scripts.Add (script);
			return component;
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof(T));

		public Component GetComponent (Type type) => components.Find (type.IsInstanceOfType);

		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof(T));

		/// <summary>The shown object of that name in the loaded scene, or null.</summary>
		public static GameObject Find (string name) => Engine.objects.Find (o => o.activeSelf && o.name == name);
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component {
		/// <summary>Calls the method after that many seconds of scaled game time.</summary>
		public void Invoke (string methodName, float time) => Engine.Invoke (this, methodName, time);

		public static void print (object message) => Debug.Log (message);
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		// Rotations are kept as Euler angles alone, so both spaces add the angles the same way.
		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			var angles = rotation.eulerAngles;
			rotation = Quaternion.Euler (angles.x + xAngle, angles.y + yAngle, angles.z + zAngle);
		}
	}

	public enum Space { World, Self }

	public class Collider : Component {
	}

	public class AudioSource : Component {
		public void Play () => Console.WriteLine ("sound: " + gameObject.name);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () => $"({x}, {y}, {z})";
	}

	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>The last frame's time, times timeScale.</summary>
		public static float deltaTime;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Application {
		/// <summary>Cleared by Quit; the player stops then.</summary>
		public static bool isPlaying = true;
		public static int loadedLevel => Engine.scene;

		public static void OpenURL (string url) => Console.WriteLine ("open URL: " + url);

		public static void Quit ()
		{
			Console.WriteLine ("quit");
			isPlaying = false;
		}

		public static void LoadLevel (int index) => SceneManager.LoadScene (index);
	}

	public static class Debug {
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	/// <summary>
	/// Whole numbers by key, kept in the key=value file named by the environment variable PLAYERPREFS
	/// when it is set, else in memory.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> values;
		static string file => Environment.GetEnvironmentVariable ("PLAYERPREFS");

		/// <summary>Drops what is held, so the next call reads the file again.</summary>
		internal static void Reload () => values = null;

		static Dictionary<string, int> Values ()
		{
			if (values == null) {
				values = new Dictionary<string, int> ();
				if (file != null && File.Exists (file))
					foreach (var pair in File.ReadAllLines (file).Select (l => l.Split ('=')).Where (p => p.Length == 2))
						values[pair[0].Trim ()] = int.Parse (pair[1]);
			}
			return values;
		}

		public static int GetInt (string key, int defaultValue = 0) => Values ().TryGetValue (key, out var value) ? value : defaultValue;

		public static void SetInt (string key, int value)
		{
			Values ()[key] = value;
			if (file != null)
				File.WriteAllLines (file, values.Select (p => p.Key + "=" + p.Value));
		}
	}
}
