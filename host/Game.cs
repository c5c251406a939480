using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console host: it does the engine's part. It starts the game in the menu, then takes the
/// player's commands one per line on standard input until the input ends or the game quits.
/// </summary>
public static class Game
{
	public static void Main()
	{
		// The menu has to exist before any command, because every command looks for objects in the
		// scene that is currently loaded.
		Start();
		string line;
		// The loop stops as soon as the game calls Application.Quit, or when ReadLine returns null
		// at the end of input. Quit is checked first, so no further line is read after quitting.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				// A malformed line lands here and the session goes on. Examples are "click" with
				// no name (words[1] is out of range) or "wait abc" (float.Parse throws).
				Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
			}
		}
	}

	public static void Start()
	{
		Engine.Scenes = Scenes.Names;
		Engine.Build = Scenes.Build;
		// LoadLevel only records the index as pending. The scene is built inside the next Frame,
		// so without this call the menu would not exist yet.
		Application.LoadLevel(0);
		Engine.Frame();
	}

	public static void Run(string line)
	{
		// RemoveEmptyEntries treats runs of spaces as one separator, so "  wait   1" gives
		// ["wait", "1"] and a blank line does nothing.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			// The third word is the button's single argument. For example, "click UiManager.Play
			// LevelSelection" passes "LevelSelection". Any words after the third are ignored.
			case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
			case "hold": Hold(words[1], Seconds(words[2])); break;
			case "wait": Frames(Seconds(words[1])); break;
			case "enter": Enter(words[1]); break;
			// If there is no car, Car prints a message and returns null, and Send then does
			// nothing.
			case "hit": Send(Car(), "OnCollisionEnter", new Collision()); break;
			case "show": Show(); break;
			default: Console.WriteLine("Unknown command: " + words[0]); break;
		}
	}

	// A button: calls that public method of the script in the scene, then runs the frame.
	static void Click(string name, string arg)
	{
		var parts = name.Split('.');
		// The type is found by name among the game's scripts and must derive from MonoBehaviour.
		// The script used is the first one found on an active object.
		var type = typeof(LapManager).Assembly.GetType(parts[0]);
		var script = type == null || !type.IsSubclassOf(typeof(MonoBehaviour)) ? null
			: Engine.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
		// The method is looked up by name only. It must take exactly one parameter when an
		// argument was given and none otherwise, so "click UiManager.Play" fails when Play expects
		// a scene name.
		var method = script == null || parts.Length < 2 ? null : type.GetMethod(parts[1]);
		if (script == null)
			Console.WriteLine("No script " + parts[0] + " in this scene");
		else if (method == null || method.GetParameters().Length != (arg == null ? 0 : 1))
			Console.WriteLine("No button " + name + (arg == null ? "" : " taking " + arg));
		else
		{
			method.Invoke(script, arg == null ? null : new object[] { arg });
			Engine.Frame();
		}
	}

	static void Hold(string key, float seconds)
	{
		// Only names in the KeyCode enum are accepted. An unknown name such as "Shift" is reported
		// and no frame runs.
		if (!Enum.TryParse(key, out KeyCode code))
		{
			Console.WriteLine("Unknown key: " + key);
			return;
		}
		// While the key is in Held, GetKey sees it on every frame that Frames runs.
		Input.Held.Add(code);
		Frames(seconds);
		Input.Held.Remove(code);
		// Released becomes Input's key-up set at the start of the next frame. GetKeyUp therefore
		// reports the key only once a later frame runs, for example through a "wait" after the
		// "hold".
		Input.Released.Add(code);
	}

	static void Enter(string tag)
	{
		// "Untagged" is every object's default tag, so it never counts as a trigger's tag.
		var trigger = Engine.Objects.Find(o => o.activeSelf && o.tag == tag && tag != "Untagged");
		var car = Car();
		// When there is no car, Car has already printed that, so the missing trigger is not
		// reported as well.
		if (car != null && trigger == null)
			Console.WriteLine("No trigger tagged " + tag + " in this scene");
		else if (car != null)
			Send(trigger, "OnTriggerEnter", car.GetComponent<Collider>());
	}

	static void Send(GameObject target, string message, object value)
	{
		if (target == null)
			return;
		// Every script on the target that has a method with this name gets the value. One frame
		// then runs so the reaction shows.
		target.SendMessage(message, value);
		Engine.Frame();
	}

	static GameObject Car()
	{
		var car = Engine.Objects.Find(o => o.activeSelf && o.GetComponent<RCC_CarControllerV3>() != null);
		if (car == null)
			Console.WriteLine("No car in this scene");
		return car;
	}

	static float Seconds(string text)
	{
		// The invariant culture makes "0.1" parse the same way whatever the machine's locale is.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Frames(float seconds)
	{
		// The number of frames is seconds × 60, rounded. For example, 0.1 gives 6 frames and 2.9
		// gives 174. The loop stops early if the game quits.
		for (int i = 0; i < Math.Round(seconds * 60) && !Engine.quit; i++)
			Engine.Frame();
	}

	static void Show()
	{
		var active = Engine.Objects.Where(o => o.activeSelf).ToList();
		Console.WriteLine("Scene " + Application.loadedLevel + " " + Scenes.Names[Application.loadedLevel]);
		Console.WriteLine("  active: " + string.Join(", ", active.Select(o => o.name)));
		// The null-conditional skips active objects that have no Text component. Only texts that
		// are not empty are listed, and red or green text is marked as such.
		foreach (var text in active.Select(o => o.GetComponent<Text>()).Where(t => !string.IsNullOrEmpty(t?.text)))
			Console.WriteLine("  " + text.gameObject.name + ": " + text.text
				+ (text.color.Equals(Color.red) ? " (red)" : text.color.Equals(Color.green) ? " (green)" : ""));
		// PlayerPrefs keeps its values in a sorted dictionary, so the prefs print in key order.
		Console.WriteLine("  prefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
	}
}
