// Stand-in for the Unity engine's player loop: the engine's side, which a test or the example
// drives frame by frame. Not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector2? click;
		internal static string levelToLoad;
		internal static int frame;
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>The build list of scene names, by index.</summary>
		public static List<string> Levels = new List<string>();

		/// <summary>What the last OnGUI pass drew: each Box, Label and Button, in screen space.</summary>
		public static readonly List<KeyValuePair<Rect, string>> Drawn = new List<KeyValuePair<Rect, string>>();

		public static bool QuitRequested;
		public static string OpenedURL;

		public static void Reset(string level)
		{
			foreach (GameObject o in objects.ToArray()) Kill(o);
			coroutines.Clear();
			destroys.Clear();
			PlayerPrefs.ints.Clear();
			keys.Clear();
			buttons.Clear();
			axes.Clear();
			Drawn.Clear();
			click = null;
			levelToLoad = null;
			QuitRequested = false;
			OpenedURL = null;
			Time.timeScale = 1f;
			Screen.width = 1280;
			Screen.height = 800;
			Application.loadedLevelName = level;
		}

		public static void Click(float x, float y)
		{
			click = new Vector2(x, y);
		}

		public static void Press(KeyCode key)
		{
			keys.Add(key);
		}

		public static void PressButton(string name)
		{
			buttons.Add(name);
		}

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		/// <summary>Runs one frame of the given seconds, as the engine's player loop does.</summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			Each("Start");
			Each("FixedUpdate");
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == null || (c.Due() && !c.Step())) coroutines.Remove(c);
			Drawn.Clear();
			foreach (MonoBehaviour b in Live())
			{
				GUI.matrix = Matrix4x4.identity;
				Call(b, "OnGUI");
			}
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
			{
				if (d.Value > Time.now) continue;
				destroys.Remove(d);
				Kill(d.Key);
			}
			if (levelToLoad != null)
			{
				foreach (GameObject o in objects.ToArray())
					if (o.transform.parent == null && !o.kept) Kill(o);
				Application.loadedLevelName = levelToLoad;
				levelToLoad = null;
			}
			keys.Clear();
			buttons.Clear();
			click = null;
		}

		private static List<MonoBehaviour> Live()
		{
			return behaviours.FindAll(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);
		}

		private static void Each(string message)
		{
			foreach (MonoBehaviour b in Live())
			{
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
				if (message != "Start") Call(b, message);
			}
		}

		private static void Kill(Object obj)
		{
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if ((object)go == null)
			{
				Component c = (Component)obj;
				c.gameObject.components.Remove(c);
				behaviours.Remove(c as MonoBehaviour);
				return;
			}
			foreach (Component c in go.components.ToArray()) Kill(c);
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		/// <summary>Calls the named method of a script, public or private, as the engine's messages do.</summary>
		internal static void Call(MonoBehaviour target, string name, params object[] args)
		{
			if (args.Length == 1 && args[0] == null) args = new object[0];
			Type type = target.GetType();
			string key = type.FullName + "." + name + "/" + args.Length;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length == args.Length) method = m;
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// As in the engine, an exception in a script is logged and the frame goes on.
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}

	public class Coroutine
	{
		internal readonly MonoBehaviour owner;
		private readonly System.Collections.IEnumerator routine;
		private int frame;
		private double resumeAt;

		internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Due()
		{
			return Host.frame > frame && Time.now >= resumeAt;
		}

		/// <summary>Runs the routine to its next yield; false when it has ended.</summary>
		internal bool Step()
		{
			if (!routine.MoveNext()) return false;
			// Any yielded value other than WaitForSeconds, a Coroutine included, resumes on the
			// next frame; Unity waits for a yielded coroutine to finish.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			frame = Host.frame;
			resumeAt = Time.now + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
