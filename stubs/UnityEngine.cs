// Stand-in for the Unity engine: a plain replacement that holds only the members the scripts in
// src/ call and the few a host needs to set them going. It loads no scenes, renders nothing and
// samples no animation; whoever plays the engine's part sends Awake, Start and Update itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// Every GameObject and component not yet destroyed.
		static List<Object> _LiveObjects = new List<Object>();

		internal static void Register(Object obj)
		{
			_LiveObjects.Add(obj);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return _LiveObjects.FindAll(type.IsInstanceOfType).ToArray();
		}

		public static void DestroyImmediate(Object obj)
		{
			// Only this object and its own components leave the live list; child GameObjects stay
			// found. Unity's DestroyImmediate also destroys the children, and destroyed objects
			// then compare equal to null.
			_LiveObjects.Remove(obj);
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				foreach (Component component in gameObject.components)
				{
					_LiveObjects.Remove(component);
				}
			}
		}

		// No scene is ever unloaded here, so there is nothing to keep.
		public static void DontDestroyOnLoad(Object obj)
		{
		}
	}

	public class GameObject : Object
	{
		public string name;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Register(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Register(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			CollectComponents(found);
			return found.ToArray();
		}

		void CollectComponents<T>(List<T> found) where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					found.Add((T)component);
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.CollectComponents(found);
			}
		}

		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
			{
				// A message that no component handles does nothing here, whereas Unity's
				// SendMessage logs an error when there is no receiver.
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(component, null);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.GetComponent<Renderer>(); }
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
				{
					_parent.children.Remove(this);
				}
				_parent = value;
				if (_parent != null)
				{
					_parent.children.Add(this);
				}
			}
		}
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public bool enabled;
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				_states.TryGetValue(name, out state);
				return state;
			}
		}

		/// <summary>
		/// The clip is ignored and only a disabled state is recorded, unlike Unity, which adds the
		/// clip under newName.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			_states[newName] = new AnimationState();
		}

		/// <summary>
		/// The switch is instant, while Unity blends over 0.3 seconds by default.
		/// </summary>
		public void CrossFade(string animation)
		{
			foreach (KeyValuePair<string, AnimationState> state in _states)
			{
				state.Value.enabled = state.Key == animation;
			}
		}

		public void Stop()
		{
			foreach (AnimationState state in _states.Values)
			{
				state.enabled = false;
			}
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsEditor,
		LinuxPlayer
	}

	public static class Application
	{
		/// <summary>
		/// Both fields can be assigned here, unlike Unity's read-only properties.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistentData");
	}
}
