// Stand-in for the Unity engine: only the members this project's scripts and its host call. It
// renders nothing; the host drives the frames, and GUI calls write their text to the console.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public class Transform
	{
		public Vector3 position { get; set; }
		public Vector3 eulerAngles { get; set; }
	}

	public class MonoBehaviour
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class GameObject
	{
		public string name;
		public readonly Transform transform = new Transform();
		readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		public GameObject(string name)
		{
			this.name = name;
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T behaviour = new T();
			behaviour.gameObject = this;
			behaviours.Add(behaviour);
			return behaviour;
		}

		/// <summary>
		/// Calls the named method, public or not, on each behaviour that has one. A copy is walked,
		/// since Start may add components.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke(behaviour, null);
			}
		}
	}

	public static class Time
	{
		/// <summary>Seconds since the last frame; the host sets it each frame.</summary>
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class GUILayout
	{
		/// <summary>The button text the host clicks on this pass; null when nothing is clicked.</summary>
		public static string clickedButton;

		public static void Label(string text)
		{
			Console.WriteLine(text);
		}

		public static bool Button(string text)
		{
			Console.WriteLine("[" + text + "]");
			return text == clickedButton;
		}

		public static void BeginHorizontal()
		{
		}

		public static void EndHorizontal()
		{
		}
	}

	public static class Application
	{
		/// <summary>The last URL asked for; no browser is opened.</summary>
		public static string lastOpenedURL;

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
			lastOpenedURL = url;
		}
	}
}
