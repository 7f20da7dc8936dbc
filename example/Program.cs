/*
 * Reads commands from standard input, one line at a time, and applies each to a Scene. Before the
 * loop it sets the data path and screen size from the arguments and runs one frame. Each line
 * splits into a command, an object name looked up in the scene's name table, and the rest. Run
 * dispatches the command: Call invokes a behaviour method by reflection, and Show prints an object
 * and everything below it. A malformed number, true or false is reported and the loop goes on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console host: it does the engine's part for the scene, runs frames, and takes a player's
/// clicks as typed commands, a line each.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// The first argument is the data path; without it, the current directory is used.
		Application.persistentDataPath = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
		// Unity's persistentDataPath always exists.
		Directory.CreateDirectory(Application.persistentDataPath);
		// Width and height are set only when both are given, so a lone second argument is ignored.
		if (args.Length > 2)
		{
			Screen.width = int.Parse(args[1], CultureInfo.InvariantCulture);
			Screen.height = int.Parse(args[2], CultureInfo.InvariantCulture);
		}
		Scene scene = new Scene();
		// This first frame sends Awake and Start, so behaviours are set up before the first
		// command.
		scene.Frame();

		string line;
		// The quit flag is checked before reading, so a command that quits ends the loop without
		// waiting for another line.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			// At most three parts, and the last keeps its inner spaces: "call factories[0] Buy 5"
			// gives "call", "factories[0]" and "Buy 5".
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			try
			{
				Run(scene, words, line);
			}
			catch (FormatException)
			{
				Console.WriteLine("Not a number, true or false where one is needed: " + line.Trim());
			}
		}
	}

	/// <summary>
	/// Does one typed command.
	/// </summary>
	private static void Run(Scene scene, string[] words, string line)
	{
		// Null when there is no second word or no object of that name; the guarded cases below
		// then fall to the error message.
		GameObject target = words.Length > 1 ? scene.Find(words[1]) : null;
		switch (words[0])
		{
			// Wait runs 0.1-second frames, so "wait 1" runs ten.
			case "wait" when words.Length > 1:
				scene.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			// An unknown key name fails the guard and falls to the default case.
			case "key" when words.Length > 1 && Enum.TryParse(words[1], out KeyCode key):
				Input.PressKey(key);
				// The key counts as down only during this frame, since each frame clears it at its
				// end.
				scene.Frame();
				break;
			case "call" when target != null && words.Length > 2:
				// This gives the method name and, at most, one argument that keeps any spaces.
				Call(scene, target, words[2].Split(' ', 2));
				break;
			case "type" when target != null && target.GetComponent<InputField>() != null:
				// With no third word, the field is emptied. No frame runs here.
				target.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
				break;
			case "show" when target != null:
				Show(target, "");
				break;
			// These cases are reached only when the guards above fail.
			case "call":
			case "type":
			case "show":
				Console.WriteLine("No object " + (words.Length > 1 ? words[1] : "named") + " that can take that.");
				break;
			default:
				Console.WriteLine("Unknown command: " + line.Trim());
				break;
		}
	}

	/// <summary>
	/// Calls the method on the object's behaviours, as a button's OnClick does: with no argument
	/// or one number, true or false, or object name.
	/// </summary>
	private static void Call(Scene scene, GameObject target, string[] methodAndArg)
	{
		// count is 0 or 1.
		int count = methodAndArg.Length - 1;
		foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>())
		{
			// A method matches by name and parameter count, and behaviours are tried in component
			// order.
			MethodInfo method = behaviour.GetType().GetMethods().FirstOrDefault(m => m.Name == methodAndArg[0] && m.GetParameters().Length == count);
			if (method == null)
			{
				continue;
			}
			object[] arguments = new object[count];
			if (count == 1)
			{
				Type type = method.GetParameters()[0].ParameterType;
				// An object name becomes the scene object, or null if there is none; anything else
				// is converted with the invariant culture, so "1.5" and "true" parse.
				arguments[0] = type == typeof(GameObject) ? scene.Find(methodAndArg[1]) : Convert.ChangeType(methodAndArg[1], type, CultureInfo.InvariantCulture);
			}
			try
			{
				// An exception thrown inside the method arrives wrapped, so the inner one is
				// printed.
				method.Invoke(behaviour, arguments);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
			// Only the first behaviour with a match is called, even if the call threw.
			return;
		}
		Console.WriteLine("No method " + methodAndArg[0] + " on " + target.name + " for that argument.");
	}

	/// <summary>
	/// Prints the object and those below it, a line each.
	/// </summary>
	private static void Show(GameObject o, string indent)
	{
		// The line grows a clause per component, in a fixed order.
		string line = indent + o.name + ": " + (o.activeSelf ? "active" : "inactive");
		Text text = o.GetComponent<Text>();
		Image image = o.GetComponent<Image>();
		Button button = o.GetComponent<Button>();
		Canvas canvas = o.GetComponent<Canvas>();
		InputField input = o.GetComponent<InputField>();
		Camera camera = o.GetComponent<Camera>();
		Graphic graphic = o.GetComponent<Graphic>();
		if (text != null)
		{
			// Newlines are escaped so each object stays on one output line.
			line += ", text \"" + text.text.Replace("\n", "\\n") + "\"";
		}
		if (image != null)
		{
			// Up to two decimals: 0.5 prints "0.5" and 1 prints "1".
			line += ", fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + (image.overrideSprite != null ? ", sprite " + image.overrideSprite.name : "");
		}
		if (button != null)
		{
			line += button.interactable ? ", interactable" : ", not interactable";
		}
		if (canvas != null)
		{
			line += canvas.enabled ? ", shown" : ", hidden";
		}
		if (input != null)
		{
			line += ", input \"" + input.text + "\"";
		}
		if (camera != null)
		{
			line += ", rect " + Number(camera.rect.x) + " " + Number(camera.rect.y) + " " + Number(camera.rect.width) + " " + Number(camera.rect.height);
		}
		foreach (AudioSource source in o.components.OfType<AudioSource>().Where(s => s.isPlaying))
		{
			line += ", sound " + (source.clip != null ? source.clip.name + " " : "") + "at " + Number(source.volume);
		}
		// Alpha is listed only when it is not fully opaque.
		if (graphic != null && graphic.alpha != 1f)
		{
			line += ", alpha " + Number(graphic.alpha);
		}
		Console.WriteLine(line);
		foreach (GameObject child in o.children)
		{
			// Each level down adds two spaces of indent.
			Show(child, indent + "  ");
		}
	}

	private static string Number(float value)
	{
		// Up to three decimals, with trailing zeros dropped: 0.25 prints "0.25".
		return value.ToString("0.###", CultureInfo.InvariantCulture);
	}
}
