// The viewer's start, doing the engine's part: it builds the scene that HomeSwitch's fields and tags
// name, runs a frame for each line of standard input and prints what the scene then shows.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Viewer {
	static readonly string[] partTags = { "WallTag", "BedTag", "FloorTag", "ChairTag", "DoorTag", "RightTag", "LeftTag", "AsterTag", "SparkTag" };
	public static HomeSwitch home;

	public static void Main() {
		Build();
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Feed(line);
			} catch (Exception e) {
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
			PlayerLoop.Step();
			Console.WriteLine(Show());
		}
	}

	/// <summary>
	/// Builds the scene anew and fills HomeSwitch's fields as the inspector would.
	/// </summary>
	public static HomeSwitch Build() {
		PlayerLoop.NewScene();
		home = new GameObject("Main Camera").AddComponent<HomeSwitch>();
		home.accamera1 = new GameObject("accamera1");
		home.accamera1.AddComponent<Accel>();
		home.animcamera = new GameObject("animcamera");
		home.animcamera.AddComponent<Animation>().enabled = false;
		home.Camera2 = new GameObject("Camera2");
		home.wall = Part("wall", "WallTag");
		home.bed = Part("bed", "BedTag");
		home.floor = Part("floor", "FloorTag");
		home.chair = Part("chair", "ChairTag");
		home.door = Part("door", "DoorTag");
		home.right = Part("right", "RightTag");
		home.left = Part("left", "LeftTag");
		Part("cube", "CubeTag").AddComponent<Rotate>();
		Part("aster", "AsterTag");
		Part("spark", "SparkTag");
		home.touchCoord = new GameObject("touchCoord").AddComponent<TextMesh>();
		// The art is missing: each texture field gets a blank placeholder named after the field.
		foreach (FieldInfo field in typeof(HomeSwitch).GetFields()) {
			if (field.FieldType == typeof(Texture)) {
				Texture placeholder = new Texture();
				placeholder.name = field.Name;
				field.SetValue(home, placeholder);
			}
		}
		return home;
	}

	public static GameObject Part(string name, string tag) {
		GameObject part = new GameObject(name);
		part.tag = tag;
		part.AddComponent<Renderer>();
		return part;
	}

	/// <summary>
	/// Takes one line of input for the next frame: a letter presses that key, "tilt x,y,z" sets the
	/// accelerometer's reading and "Method argument" is the native app's message to HomeSwitch.
	/// </summary>
	public static void Feed(string line) {
		if (line.Length == 1 && char.IsLetter(line[0])) {
			Input.Press(Enum.Parse<KeyCode>(line.ToUpperInvariant()));
		} else if (line.StartsWith("tilt ")) {
			string[] xyz = line.Substring(5).Split(',');
			Input.acceleration = new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2]));
		} else if (line != "") {
			string[] message = line.Split(' ', 2);
			home.gameObject.SendMessage(message[0], message.Length > 1 ? message[1] : "");
		}
	}

	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	public static string Show() {
		string shown = "camera " + home.transform.position
			+ " | accamera1 " + home.accamera1.transform.eulerAngles + " Accel " + OnOff(home.accamera1.GetComponent<Accel>().enabled)
			+ " | animation " + OnOff(home.animcamera.animation.enabled) + " Camera2 " + OnOff(home.Camera2.active)
			+ " | touch " + home.touchCoord.text;
		foreach (string tag in partTags) {
			foreach (GameObject part in GameObject.FindGameObjectsWithTag(tag)) {
				Texture texture = part.renderer.material.mainTexture;
				shown += " | " + part.name + " " + (texture == null ? "-" : texture.name) + (part.renderer.enabled ? " shown" : " hidden");
			}
		}
		return shown + " | cube " + GameObject.FindGameObjectsWithTag("CubeTag")[0].transform.eulerAngles;
	}

	static string OnOff(bool on) {
		return on ? "on" : "off";
	}
}
