// The player: stands in for the Unity player and for the scene files, which are not written. It
// lays out each scene from its scripts' public fields, as the scene's inspector would, then reads
// one action a line and prints what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player {
	static readonly string[] scenes = { "MainMenu", "level1", "Car Selection" };
	// Objects hidden at the start; array entries are named without their index.
	static readonly string[] hidden = { "NoCoins", "LoadingPanel", "loadingPanel", "Level_Panel", "SettingsPanel", "QuitPanel",
		"no_ads_panel", "ads_panel", "truck", "combat", "ArmyCar", "Scooter", "cars", "levels_objects", "LevelClearPanel",
		"LevelFailedPanel", "PausePanel", "LevelClear", "LevelFailed", "LevelPaused", "time_img", "Maincanvas" };
	// Fields that hold values rather than scene objects.
	static readonly Dictionary<string, object> values = new Dictionary<string, object> {
		["car_names"] = new[] { "Truck", "Combat", "Army Car", "Scooter" },
		["price_car1"] = 1500, ["price_car2"] = 2000, ["price_car3"] = 2500,
		["oncolor"] = new Color (0, 1, 0, 1), ["offcolor"] = new Color (0.5f, 0.5f, 0.5f, 1),
		["time"] = Enumerable.Range (0, 20).Select (i => 60f + 10 * i).ToArray (),
		["ads_bool"] = true,
	};

	public static void Main ()
	{
		Start ();
		for (string line; Application.isPlaying && (line = Console.ReadLine ()) != null;)
			Do (line);
	}

	/// <summary>Starts the game on the saved values and shows scene 0.</summary>
	public static void Start ()
	{
		Engine.Play (scenes, LayOut);
		Show (null, -1);
	}

	/// <summary>Runs one action: "Type.method [arg]" or "wait S".</summary>
	public static void Do (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		Console.WriteLine (line);
		var before = Screen ();
		int loads = Engine.loads;
		if (words[0] == "wait")
			for (int frames = (int)Math.Round (double.Parse (words[1], CultureInfo.InvariantCulture) / Engine.frame); frames > 0; frames--)
				Engine.Frame ();
		else {
			var name = words[0].Split ('.');
			var script = Engine.scripts.Find (s => s.GetType ().Name == name[0]);
			var method = script?.GetType ().GetMethod (name[^1]);
			if (method == null || method.GetParameters ().Length != words.Length - 1) {
				Console.WriteLine ("no such action in this scene");
				return;
			}
			object[] args = words.Skip (1).Select (w => int.TryParse (w, out var n) ? n : (object)Object (w).GetComponent<Collider> ()).ToArray ();
			method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
			Engine.EndOfFrame ();
		}
		Show (before, loads);
	}

	// Prints the lines of the screen that differ from before, or the scene and its whole screen when one loaded.
	static void Show (Dictionary<string, string> before, int loads)
	{
		bool loaded = Engine.loads != loads;
		if (loaded)
			Console.WriteLine ($"scene: {Engine.scene} {scenes[Engine.scene]}");
		foreach (var (key, line) in Screen ())
			if (loaded ? !line.EndsWith (": ") && !line.EndsWith ("position: (0, 0, 0) rotation: (0, 0, 0)") : before[key] != line)
				Console.WriteLine (line);
	}

	static Dictionary<string, string> Screen ()
	{
		var screen = new Dictionary<string, string> ();
		foreach (var o in Engine.objects) {
			screen[o.name] = (o.activeSelf ? "+" : "-") + o.name;
			if (o.GetComponent<Text> () is Text text)
				screen[o.name + ":"] = $"{o.name}: {text.text}";
			if (o.GetComponent<Image> () is Image image)
				screen[o.name + " colour"] = $"{o.name} colour: {image.color}";
			screen[o.name + " position"] = $"{o.name} position: {o.transform.position} rotation: {o.transform.rotation.eulerAngles}";
		}
		screen["volume"] = "volume: " + AudioListener.volume;
		screen["timeScale"] = "timeScale: " + Time.timeScale;
		return screen;
	}

	static void LayOut (int scene)
	{
		if (scene == 1) {
			Script<play_scene_code> ();
			Script<GameInCanvasScript> ();
			Script<DeathPoint> ();
			for (int i = 0; i < 4; i++) {
				Object ("cars" + i).tag = "Car";
				Object ("cars" + i).AddComponent<Collider> ();
			}
			for (int i = 0; i < 20; i++) {
				Object ("startingPoint" + i).transform.position = new Vector3 (10 * i, 1, 5 * i);
				Object ("startingPoint" + i).transform.rotation = Quaternion.Euler (0, 15 * i + 5, 0);
			}
			Object ("Rock").AddComponent<Collider> ();
		} else {
			Script<MainManager> ();
			Script<Car_Selection> ();
			Script<LevelSelect> ();
			Script<AudioScript> ().gameObject.AddComponent<AudioSource> ();
			foreach (var car in new[] { "truck", "combat", "ArmyCar", "Scooter" })
				Object (car).AddComponent<CarRotation> ();
		}
	}

	// Puts the script on an object of its own name and fills its public fields.
	static T Script<T> () where T : MonoBehaviour
	{
		var script = Object (typeof(T).Name).AddComponent<T> ();
		foreach (var field in typeof(T).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			var type = field.FieldType.IsArray ? field.FieldType.GetElementType () : field.FieldType;
			if (values.TryGetValue (field.Name, out var value))
				field.SetValue (script, value);
			else if (type != typeof(GameObject) && !type.IsSubclassOf (typeof(Component)))
				continue;
			else if (field.FieldType.IsArray) {
				var parts = Array.CreateInstance (type, field.Name == "cars" ? 4 : 20);
				for (int i = 0; i < parts.Length; i++)
					parts.SetValue (Part (field.Name + i, type), i);
				field.SetValue (script, parts);
			} else
				field.SetValue (script, Part (field.Name, type));
		}
		return script;
	}

	static object Part (string name, Type type)
	{
		var o = Object (name);
		if (type == typeof(GameObject))
			return o;
		if (type == typeof(Button) && o.GetComponent<Image> () == null)
			o.AddComponent<Image> ();
		return o.GetComponent (type) ?? o.AddComponent (type);
	}

	// The scene's one object of that name, made when it is first named.
	static GameObject Object (string name)
	{
		var o = Engine.objects.Find (x => x.name == name);
		if (o == null) {
			o = new GameObject (name);
			o.SetActive (!hidden.Contains (name.TrimEnd ("0123456789".ToCharArray ())));
		}
		return o;
	}
}
