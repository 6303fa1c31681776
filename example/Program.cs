// Does Unity's part: loads the scene, runs the frames, hands on the player's commands (one a line, from
// standard input) and prints what the screen shows as it changes. The commands are listed in README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

	static Dictionary<Component, string> onScreen = new Dictionary<Component, string>();
	static string cameraPlace;
	static Vector2[] fingers;

	public static void Main(){
		Engine.prefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".21hold-prefs");
		Engine.onReport = Console.WriteLine;
		Engine.build = Scene.Build;
		Engine.Load();
		Step();
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			try {
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			} catch(Exception e){
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Run(string[] w){
		if(w.Length == 0){
			return;
		}
		Vector2[] touched = null;
		switch(w[0]){
			case "quit":
				Engine.quit = true;
				return;
			case "wait":
				float end = Time.time + F(w[1]);
				while(Time.time < end - 0.001f){
					Step();
				}
				return;
			case "key":
				Input.keyDown = Enum.Parse<KeyCode>(w[1]);
				break;
			case "mouse":
				Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
				break;
			case "touch":
				touched = new[] { new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])) };
				Input.touches = touched.Select((p, i) => new Touch { position = p, deltaPosition = fingers == null ? new Vector2() : p - fingers[i] }).ToArray();
				break;
			case "set":
				Object owner = Target(w[1], out string field);
				object ui = owner.GetType().GetField(field).GetValue(owner);
				if(ui is Slider){
					((Slider)ui).value = F(w[2]);
				} else {
					((Dropdown)ui).value = int.Parse(w[2]);
				}
				break;
			default:
				Object target = Target(w[0], out string method);
				MethodInfo m = target.GetType().GetMethod(method);
				m.Invoke(target, w.Length > 1 ? new[] { Convert.ChangeType(w[1], m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) } : null);
				break;
		}
		Step();
		fingers = touched;
		Input.keyDown = KeyCode.None;
		Input.touches = new Touch[0];
	}

	// "Type.member" or "Type#N.member": the N-th active component of that type.
	static Object Target(string name, out string member){
		string[] parts = name.Split('.');
		string[] type = parts[0].Split('#');
		member = parts[1];
		return Object.FindObjectsOfType(typeof(GameController).Assembly.GetType(type[0], true))[type.Length > 1 ? int.Parse(type[1]) : 0];
	}

	static float F(string s){
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// One frame, then what it changed on screen: texts, and the active camera's place.
	static void Step(){
		Engine.Frame();
		var now = new Dictionary<Component, string>();
		foreach(Component c in Object.FindObjectsOfType(typeof(Component))){
			// A TextMesh whose face is turned to the table is not on screen.
			string text = c is Text ? ((Text)c).text : c is TextMesh && c.transform.forward.y < 0.5f ? ((TextMesh)c).text : null;
			if(text != null){
				now[c] = text;
				string old;
				if(onScreen.TryGetValue(c, out old) ? old != text : text != ""){
					Engine.Report(c.gameObject.name + ": " + text.Replace("\n", "\\n"));
				}
			}
		}
		onScreen = now;
		Camera cam = Object.FindObjectOfType<Camera>();
		string place = cam ? string.Format(CultureInfo.InvariantCulture, "{0} at {1} fov {2:0.#}", cam.gameObject.name, cam.transform.position, cam.fieldOfView) : null;
		if(place != cameraPlace){
			Engine.Report("camera " + place);
			cameraPlace = place;
		}
	}
}
