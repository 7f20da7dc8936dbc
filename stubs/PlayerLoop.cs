// Stand-in for the engine's player loop: the part of Unity that a host drives frame by frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		private static Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();

		// One frame over the behaviours on the given objects: Awake, then Start, once for each
		// behaviour that has not had them (all Awakes before any Start), then Update of each
		// enabled behaviour on an active object.
		public static void RunFrame(IEnumerable<GameObject> objects, float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.enabled))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeSelf))
			{
				Send(behaviour, "Update");
			}
			Input.EndFrame();
		}

		// Finds the script's message by name, public or private, as Unity does. An exception in a
		// script is logged and the frame goes on, as in Unity.
		private static void Send(MonoBehaviour behaviour, string message)
		{
			System.Type type = behaviour.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
				messages[(type, message)] = method;
			}
			try
			{
				method?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}
	}
}
