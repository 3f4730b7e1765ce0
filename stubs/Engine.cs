// Stand-in for the Unity engine's frame loop, which is not on these machines: the loaded scene's
// objects and scripts, Awake then Start when a scene loads, then each frame Update on each script
// whose object is shown and the Invokes that are due. The player (example/) names the scenes and
// lays each one out.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Engine {
		public const float frame = 1f / 30;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
		public static string[] scenes;
		/// <summary>The loaded scene's index, and how many scenes have loaded since Play.</summary>
		public static int scene, loads;
		static Action<int> layOut;
		static readonly List<(double due, MonoBehaviour script, string method)> invokes = new List<(double, MonoBehaviour, string)> ();
		static double now;
		static int? pending;

		/// <summary>Starts the game afresh: saved values read again, time running, scene 0 loaded.</summary>
		public static void Play (string[] sceneNames, Action<int> layOutScene)
		{
			scenes = sceneNames;
			layOut = layOutScene;
			now = loads = 0;
			Time.timeScale = AudioListener.volume = 1;
			Application.isPlaying = true;
			PlayerPrefs.Reload ();
			SceneManager.LoadScene (0);
			EndOfFrame ();
		}

		internal static void Load (int index) => pending = index;

		internal static void Invoke (MonoBehaviour script, string method, float time) => invokes.Add ((now + time, script, method));

		public static void Frame ()
		{
			Time.deltaTime = frame * Time.timeScale;
			now += Time.deltaTime;
			foreach (var script in scripts.ToArray ())
				if (script.gameObject.activeSelf)
					Call (script, "Update");
			for (int next; (next = invokes.FindIndex (i => i.due <= now + 1e-4)) >= 0;) {
				var call = invokes[next];
				invokes.RemoveAt (next);
				Call (call.script, call.method);
			}
			EndOfFrame ();
		}

		/// <summary>Loads the scene asked for during the frame or action, dropping the old one and its Invokes.</summary>
		public static void EndOfFrame ()
		{
			while (pending is int index) {
				pending = null;
				objects.Clear ();
				scripts.Clear ();
				invokes.Clear ();
				scene = index;
				loads++;
				layOut (index);
				foreach (var script in scripts.ToArray ())
					Call (script, "Awake");
				foreach (var script in scripts.ToArray ())
					Call (script, "Start");
			}
		}

		static void Call (MonoBehaviour script, string method) =>
			script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (script, BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}
