using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part around the scripts: opens a scene from the build list, turns typed command lines
/// into input and frames, and prints the screen.
/// </summary>
public class Host {
	TextWriter output;

	public Host (TextWriter output, string prefsFile) {
		this.output = output;
		Engine.Reset();
		Scenes.Register();
		Screen.width = 480;
		Screen.height = 800;
		PlayerPrefs.file = prefsFile;
		Engine.sceneLoaded = name => output.WriteLine("scene " + name);
		Engine.urlOpened = url => output.WriteLine("url " + url);
	}

	// By build index or name, as the editor plays an open scene: it loads in one frame and runs in
	// the next.
	public void Open (string scene) {
		int index;
		if (int.TryParse(scene, out index)) Application.LoadLevel(index);
		else Application.LoadLevel(scene);
		Engine.Frame();
		Engine.Frame();
	}

	public void Run (string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "click":
			if (!Point(rest)) return;
			Press("Fire1");
			break;
		case "down":
			if (!Point(rest)) return;
			Input.Set("Fire1", true);
			Engine.Frame();
			break;
		case "move":
			if (Point(rest)) Engine.Frame();
			break;
		case "up":
			Input.Set("Fire1", false);
			Engine.Frame();
			break;
		case "key":
			Press(Enum.Parse(typeof(KeyCode), rest));
			break;
		case "wait":
			for (int n = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Time.deltaTime); n > 0; n--) Engine.Frame();
			break;
		case "touch":
			string[] names = rest.Split(' ');
			GameObject a = GameObject.Find(names[0]), b = GameObject.Find(names[names.Length - 1]);
			if (!a || !b) {
				output.WriteLine("no object named " + (a ? names[names.Length - 1] : names[0]));
				return;
			}
			Engine.Touch(a, b);
			Engine.Frame();
			break;
		case "show":
			foreach (string s in Show()) output.WriteLine(s);
			break;
		default:
			output.WriteLine("unknown command: " + line);
			break;
		}
	}

	// Held for a frame, then released for a frame.
	void Press (object control) {
		Input.Set(control, true);
		Engine.Frame();
		Input.Set(control, false);
		Engine.Frame();
	}

	// "X Y" in screen pixels, or a GUI control drawn in the last frame with that text or texture,
	// else an active object of that name at its screen point.
	bool Point (string target) {
		string[] xy = target.Split(' ');
		float x, y;
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			Input.mousePosition = new Vector3(x, y, 0);
			return true;
		}
		foreach (GUI.Drawn d in GUI.drawn)
			if (d.text == target) {
				Input.mousePosition = new Vector3(d.rect.x + d.rect.width / 2, Screen.height - d.rect.y - d.rect.height / 2, 0);
				return true;
			}
		GameObject g = GameObject.Find(target);
		if (g && Camera.main) {
			Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
			Input.mousePosition = new Vector3(p.x, p.y, 0);
			return true;
		}
		output.WriteLine("nothing named " + target);
		return false;
	}

	// The screen: the scene's name, what the last OnGUI drew, the GUITexts on screen, and the active
	// objects whose screen point lies on the screen.
	public List<string> Show () {
		List<string> lines = new List<string> { "scene " + Application.loadedLevelName };
		foreach (GUI.Drawn d in GUI.drawn) lines.Add(d.kind + " " + d.text.Replace("\n", " "));
		Camera camera = Camera.main;
		foreach (GameObject g in Engine.Objects()) {
			GUIText text = g.GetComponent<GUIText>();
			Vector3 p = g.transform.position;
			if (text != null) {
				if (p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1) lines.Add("text " + text.text);
				continue;
			}
			if (camera == null) continue;
			p = camera.WorldToScreenPoint(p);
			if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
				lines.Add(string.Format(CultureInfo.InvariantCulture, "object {0} {1:0} {2:0}", g.name, p.x, p.y));
		}
		return lines;
	}
}
