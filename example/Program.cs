/*
 * Drives the game from standard input. Main can pick the platform, and Start opens the preferences
 * file, registers the scenes and brings up the main menu. Each line read then goes to Run until
 * the game quits or input ends. Key, button, touch and mouse state set by a command is seen by the
 * scripts on the next frame and cleared at its end, while an axis keeps its value until set again.
 * Preferences are saved once the loop stops.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game: loads the scenes, runs frames, takes typed commands as the
/// input devices and prints the screen. Give Android or IPhonePlayer as the argument to play on touch.
/// </summary>
public static class Game
{
	static void Main(string[] args)
	{
		// The argument must spell a RuntimePlatform member exactly, or Enum.Parse throws before
		// anything starts; with no argument the platform stays LinuxPlayer.
		if (args.Length > 0) Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0]);
		Start("playerprefs.txt");
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null) Run(line);
		// Reached on quit or end of input, so values set during play are written back to the file
		// that Start opened.
		PlayerPrefs.Save();
	}

	public static void Start(string prefsFile)
	{
		PlayerPrefs.Open(prefsFile);
		Application.identifier = "com.example.bulltown";
		Application.companyName = "Example Games";
		Time.timeScale = 1;
		Scenes.Register();
		// LoadLevel only marks the scene as pending. The first Frame builds and wakes it at its
		// end, and the second runs the menu scripts' Start and Update, so they are live before the
		// first command is read.
		Application.LoadLevel("MainMenu");
		Application.Frame();
		Application.Frame();
	}

	public static void Run(string line)
	{
		string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (word.Length == 0 ? "" : word[0])
			{
			case "": break;
			case "frames": for (int i = int.Parse(word[1]); i > 0; i--) Application.Frame(); break;
			// Frames do not clear axes, so this value holds until another axis command names the
			// same axis.
			case "axis": Input.axes[word[1]] = Number(word[2]); break;
			case "key": Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), word[1])); break;
			case "button": Input.buttonsDown.Add(word[1]); break;
			case "mouse": Mouse(Number(word[1]), Number(word[2]), word[3]); break;
			case "click": Click(word[1], word.Length > 2 ? word[2] : null); break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e)
		{
			// Methods called through reflection throw wrapped exceptions, so the inner message is
			// printed; a missing word or a bad number also ends up here.
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Mouse(float x, float y, string phase)
	{
		if (phase != "down" && phase != "hold" && phase != "up") throw new ArgumentException("mouse X Y down|hold|up");
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseDown = phase == "down";
		Input.mouseHeld = phase == "hold";
		Input.mouseUp = phase == "up";
		// The press is also given as one touch, with fingerId 0, and hold becomes Moved.
		TouchPhase touchPhase = phase == "down" ? TouchPhase.Began : phase == "up" ? TouchPhase.Ended : TouchPhase.Moved;
		Input.touches.Add(new Touch { position = Input.mousePosition, phase = touchPhase, fingerId = 0 });
	}

	/// <summary>A UI button's press: the public method of the active script that has it.</summary>
	static void Click(string method, string arg)
	{
		int number;
		// A numeric argument goes as an int, any other as the string, and none as null; it is
		// passed only if the method takes a parameter.
		object value = int.TryParse(arg, out number) ? (object)number : arg;
		foreach (MonoBehaviour script in GameObject.FindObjectsOfType<MonoBehaviour>())
		{
			// Only objects active in the hierarchy are searched, in creation order. The first
			// enabled script with a public instance method of this name takes the press, so a
			// match on a disabled script falls through to a later one.
			MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			if (found == null || !script.enabled) continue;
			object result = found.Invoke(script, found.GetParameters().Length == 0 ? null : new[] { value });
			if (found.ReturnType != typeof(void)) Console.WriteLine(method + " returned " + result);
			return;
		}
		Console.WriteLine("no active script has " + method);
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
		foreach (Transform transform in GameObject.FindObjectsOfType<Transform>())
		{
			string line = "  " + transform.gameObject.name + " " + transform.position;
			if (transform.eulerAngles.y != 0) line += " turned " + transform.eulerAngles.y.ToString("0.0", CultureInfo.InvariantCulture);
			if (transform.localScale.x != 1) line += " scale " + transform.localScale.x.ToString("0.0000", CultureInfo.InvariantCulture);
			Text text = transform.GetComponent<Text>();
			if (text != null) line += " \"" + text.text + "\"";
			Image image = transform.GetComponent<Image>();
			if (image != null && image.enabled && image.sprite != null) line += " image " + image.sprite.name;
			Animation animation = transform.GetComponent<Animation>();
			if (animation != null && animation.clip != null) line += " playing " + animation.clip;
			Animator animator = transform.GetComponent<Animator>();
			if (animator != null && animator.state != null) line += " state " + animator.state + (animator.enabled ? "" : " (off)");
			Console.WriteLine(line);
		}
	}
}
