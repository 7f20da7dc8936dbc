// Stand-in for Unity's object model (UnityEngine.Object, Component, Behaviour, MonoBehaviour,
// GameObject): plain objects a host builds by hand, since the engine and its scenes are absent.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Set by the player loop once Awake and Start have been sent.
		internal bool awoken, started;
	}

	public class GameObject : Object
	{
		public GameObject parent;
		public List<GameObject> children = new List<GameObject>();
		public List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		// Unity does this through the object's transform; a host uses it to lay out the hierarchy.
		public void SetParent(GameObject newParent)
		{
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = newParent;
			newParent.children.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		// Null when the object has none, as in Unity.
		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		// The object itself first, then each parent upward.
		public T GetComponentInParent<T>() where T : class
		{
			for (GameObject o = this; o != null; o = o.parent)
			{
				T found = o.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		// The object itself and everything below it.
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			CollectComponents(found);
			return found.ToArray();
		}

		private void CollectComponents<T>(List<T> found) where T : class
		{
			foreach (Component component in components)
			{
				if (component is T match)
				{
					found.Add(match);
				}
			}
			foreach (GameObject child in children)
			{
				child.CollectComponents(found);
			}
		}
	}
}
