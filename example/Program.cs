/*
 * Runs the example as a text-driven loop. Main resets EngineHost, loads the game scene or, when
 * the first argument is "widgets", the widgets scene, steps one frame and prints the first
 * listing. Each non-blank input line then goes through Run, which turns it into one EngineHost
 * input call and steps some frames. The line is echoed with either Run's error or a fresh Screen
 * listing. Screen reads the scene's first GUIManager through reflection to list visible elements,
 * then adds recorded GUI text, GUIText labels, playing sounds and, once a level is running, the
 * car and what lies ahead of the camera.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

// The example host: plays the game scene (or, with "widgets", the UI framework's scene) on commands typed one a line,
// and after each prints what a player would see and hear.
public static class Program
{
	/// <summary>
	/// Index into EngineHost.Log of the first entry not yet printed. It persists across calls, so
	/// each listing shows only entries added since the previous one.
	/// </summary>
	static int logged;

	public static void Main(string[] args)
	{
		EngineHost.Reset();
		if (args.Length > 0 && args[0] == "widgets") WidgetsScene.Load();
		else GameScene.Load();
		EngineHost.Step(1);
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			// The command is run before the echo is printed, so an error message replaces the
			// screen listing for that line.
			string error = Run(line.Trim());
			Console.WriteLine("> " + line.Trim());
			Console.WriteLine(error ?? Screen());
		}
	}

	// Carries out one command; returns what was wrong with it, or null.
	public static string Run(string command)
	{
		// The input is split only at the first space into the command word and the rest. The rest
		// is split again for coordinates: "tap 100 200" gives point true with x 100 and y 200,
		// while "tap Pause_Play" gives point false.
		string[] words = command.Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1] : "";
		string[] arg = rest.Split(' ');
		float x = 0, y = 0;
		// Exactly two numbers make a point. "tap 5" or "tap 1 2 3" are not points, so tap looks
		// them up as an element name.
		bool point = arg.Length == 2 && float.TryParse(arg[0], out x) && float.TryParse(arg[1], out y);
		KeyCode key;
		// Tap and type advance two frames; every other command advances one, unless "frames" sets
		// the count.
		int frames = 1;
		switch (words[0])
		{
			case "tap":
				if (!point)
				{
					UIBase ui = Element(rest);
					if (ui == null) return "no UI element named " + rest;
					// The tap lands at the element's rectangle center, with y converted by
					// subtracting it from Screen.height. For example, with a height of 768, a
					// center y of 300 becomes 468.
					x = ui.GRECT.center.x;
					y = UnityEngine.Screen.height - ui.GRECT.center.y;
				}
				EngineHost.Tap(x, y);
				frames = 2;
				break;
			case "press":
			case "release":
				// The key is parsed by its KeyCode name, case-sensitively. Enum.TryParse also
				// accepts a numeric string.
				if (!Enum.TryParse(rest, out key)) return "unknown key " + rest;
				if (words[0] == "press") EngineHost.KeyDown(key);
				else EngineHost.KeyUp(key);
				break;
			case "tilt":
				if (!float.TryParse(rest, out x)) return "tilt takes a number";
				EngineHost.Tilt(x);
				break;
			case "mouse":
			case "click":
			case "hold":
			case "drag":
				if (!point) return words[0] + " takes X Y";
				if (words[0] == "mouse") EngineHost.MouseMove(x, y);
				else if (words[0] == "click") EngineHost.Click(x, y);
				else if (words[0] == "hold") EngineHost.Hold(x, y);
				else EngineHost.Drag(x, y);
				break;
			case "lift":
				EngineHost.Lift();
				break;
			case "type":
				// The two-character sequences \n and \b in the typed text become a newline and a
				// backspace.
				EngineHost.Type(rest.Replace("\\n", "\n").Replace("\\b", "\b"));
				frames = 2;
				break;
			case "frames":
				// A count of 0 is allowed; it steps no frames and just prints the screen again.
				if (!int.TryParse(rest, out frames) || frames < 0) return "frames takes a count";
				break;
			case "background":
			case "foreground":
				EngineHost.ApplicationPause(words[0] == "background");
				break;
			default:
				return "unknown command " + words[0];
		}
		EngineHost.Step(frames);
		return null;
	}

	/// <summary>
	/// Takes the first GUIManager the host finds, or null when the scene has none.
	/// </summary>
	static GUIManager Manager()
	{
		List<GUIManager> managers = EngineHost.FindAll<GUIManager>();
		return managers.Count > 0 ? managers[0] : null;
	}

	// The UI element of that field name in the scene's GUIManager, or in a field of it (the joystick's parts).
	public static UIBase Element(string name)
	{
		foreach (KeyValuePair<string, UIBase> ui in Elements())
			if (ui.Key == name) return ui.Value;
		return null;
	}

	/// <summary>
	/// Lists the public fields of the manager's runtime type, so a subclass's added fields are
	/// included. A field holding a UIBase is listed under its own name. A non-null field whose type
	/// is marked [Serializable] is searched one level deeper, and its UIBase fields are listed
	/// under their own names with no prefix. When two entries share a name, Element returns the
	/// first.
	/// </summary>
	static List<KeyValuePair<string, UIBase>> Elements()
	{
		List<KeyValuePair<string, UIBase>> found = new List<KeyValuePair<string, UIBase>>();
		GUIManager gui = Manager();
		if (gui == null) return found;
		foreach (FieldInfo f in gui.GetType().GetFields())
		{
			object value = f.GetValue(gui);
			if (value is UIBase) found.Add(new KeyValuePair<string, UIBase>(f.Name, (UIBase)value));
			else if (value != null && f.FieldType.IsDefined(typeof(SerializableAttribute), false))
				foreach (FieldInfo part in f.FieldType.GetFields())
					if (part.GetValue(value) is UIBase) found.Add(new KeyValuePair<string, UIBase>(part.Name, (UIBase)part.GetValue(value)));
		}
		return found;
	}

	/// <summary>
	/// The type checks run in sequence, so if an element matches more than one, the last match
	/// decides which linked object is used. An element with no object, or one that is inactive or
	/// whose renderer is off, counts as not shown.
	/// </summary>
	static GameObject Shown(UIBase ui)
	{
		GameObject go = null;
		if (ui is UIAutoBase) go = ((UIAutoBase)ui).u_linker.ui_object;
		if (ui is UI3DAutoBase) go = ((UI3DAutoBase)ui).u_linker.ui_object;
		if (ui is UIAutoText) go = ((UIAutoText)ui).u_textLinker.ui_object;
		if (ui is UIAutoTextField) go = ((UIAutoTextField)ui).u_textLinker.ui_object;
		return go && go.activeInHierarchy && go.renderer.enabled ? go : null;
	}

	// The texture shown, and the tint and rotation where a tween set them.
	static string Looks(UIBase ui, GameObject go)
	{
		// The tint is read from the first vertex color only, and only when green or blue is below
		// 255. So (255, 0, 0) is reported, but (200, 255, 255) is not, because red is not checked.
		string looks = ui is UIAutoBase ? " [" + ((UIAutoBase)ui).getCurrentTexture() + "]" : "";
		MeshFilter filter = go.GetComponent<MeshFilter>();
		Color32[] colors = filter ? filter.mesh.colors32 : new Color32[0];
		if (colors.Length > 0 && (colors[0].g < 255 || colors[0].b < 255)) looks += " tint (" + colors[0].r + ", " + colors[0].g + ", " + colors[0].b + ")";
		// The rotation is printed only when z is nonzero, rounded to whole degrees.
		if (ui.Rotation.z != 0) looks += " rotated " + ui.Rotation.z.ToString("0");
		return looks;
	}

	// In front of the main camera, which follows the car until it crashes.
	static bool Near(Vector3 position, Vector3 camera)
	{
		// For a camera at (0, 4, -15), a position counts as near when its x is within 50 of 0 and
		// its z lies between -15 and 285, both ends excluded.
		return Math.Abs(position.x - camera.x) < 50 && position.z > camera.z && position.z < camera.z + 300;
	}

	// What a player would see and hear after the last frame.
	public static string Screen()
	{
		StringBuilder s = new StringBuilder();
		List<string> drawn = new List<string>(), texts = new List<string>();
		foreach (KeyValuePair<string, UIBase> ui in Elements())
		{
			GameObject go = Shown(ui.Value);
			if (go == null) continue;
			TextMesh text = go.GetComponent<TextMesh>();
			// An element with a TextMesh is listed among the texts with its position; every other
			// element is listed as drawn, with its looks and screen rectangle.
			if (text) texts.Add(ui.Key + " \"" + text.text + "\" at " + ui.Value.Position);
			else drawn.Add(ui.Key + Looks(ui.Value, go) + " " + ui.Value.GRECT);
		}
		GUIManager gui = Manager();
		// Joystick axes are reported only for top-level manager fields of type UIAutoJoystick.
		foreach (FieldInfo f in gui != null ? gui.GetType().GetFields() : new FieldInfo[0])
			if (f.GetValue(gui) is UIAutoJoystick) texts.Add(f.Name + " Axis " + ((UIAutoJoystick)f.GetValue(gui)).Axis);
		foreach (KeyValuePair<Rect, string> area in EngineHost.GUIDrawn) texts.Add("\"" + area.Value + "\" in " + area.Key);
		foreach (GUIText label in EngineHost.FindAll<GUIText>()) texts.Add("\"" + label.text + "\" at viewport " + label.transform.position);
		s.AppendLine("UI: " + string.Join(", ", drawn));
		if (texts.Count > 0) s.AppendLine("Texts: " + string.Join(", ", texts));
		List<string> sounds = new List<string>();
		foreach (AudioSource source in EngineHost.FindAll<AudioSource>()) if (source.isPlaying) sounds.Add(source.name);
		s.AppendLine("Sounds: " + string.Join(", ", sounds));
		// The car section needs a player and a level state other than LOAD. It also reads
		// LevelManager.Instance, Camera.main and the player's animator without null checks.
		if (Player.Instance && LevelManager.Instance.levelstate != LevelManager.LevelStates.LOAD)
		{
			Vector3 car = Player.Instance.transform.position;
			s.AppendLine("Car: " + car + " turn " + Player.Instance.animator.GetFloat("Turn").ToString("0.00") + ", score " + LevelManager.Instance.coin_count + ", state " + LevelManager.Instance.levelstate);
			Vector3 camera = Camera.main.transform.position;
			List<string> near = new List<string>();
			foreach (GameElement element in EngineHost.FindAll<GameElement>())
				if (element.isActive && Near(element.transform.position, camera)) near.Add(element.name + " " + element.transform.position);
			// Wrecks are found through their rigidbodies, listing only objects that carry Ragdoll
			// or RagDestruction. The player wreck's Roof child has a Rigidbody but neither script,
			// so each wreck appears once, by its root.
			foreach (Component wreck in EngineHost.FindAll<Rigidbody>())
				if ((wreck.GetComponent<Ragdoll>() || wreck.GetComponent<RagDestruction>()) && Near(wreck.transform.position, camera)) near.Add(wreck.name + " " + wreck.transform.position);
			s.AppendLine("Near: " + string.Join(", ", near));
		}
		List<string> log = EngineHost.Log;
		for (; logged < log.Count; logged++) s.AppendLine("Log: " + log[logged]);
		// TrimEnd drops the final line break so that Console.WriteLine adds only one.
		return s.ToString().TrimEnd();
	}
}
