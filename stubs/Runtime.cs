// Stand-in for Unity's runtime statics (Time, Input, KeyCode, Application, Screen, Resources,
// Debug, Random): values a host sets, and the few calls the scripts make.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		// The host presses a key; it is down for the next frame only.
		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}

		internal static void EndFrame()
		{
			pressed.Clear();
		}
	}

	public static class Application
	{
		public static string persistentDataPath = ".";
		// Recorded so that a host can end.
		public static bool quitRequested;

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Resources
	{
		// All art is missing: a blank asset named by its path.
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public static class Random
	{
		private static System.Random rng = new System.Random();

		// The maximum is left out, as Unity does for ints.
		public static int Range(int min, int max)
		{
			return rng.Next(min, max);
		}
	}
}
