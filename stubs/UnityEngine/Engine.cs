// Stand-in for the Unity engine's services that the scripts call: time, application, input,
// player prefs, resources, audio, animation, navigation and the IMGUI calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float realtimeSinceStartup;
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static int loadedLevel
		{
			get { return Host.Levels.IndexOf(loadedLevelName); }
		}

		public static void LoadLevel(string name)
		{
			Host.levelToLoad = name;
		}

		public static void LoadLevel(int index)
		{
			Host.levelToLoad = Host.Levels[index];
		}

		/// <summary>
		/// Only records the request; Unity's Quit closes the running player.
		/// </summary>
		public static void Quit()
		{
			Host.QuitRequested = true;
		}

		/// <summary>
		/// Records the address in Host.OpenedURL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url)
		{
			Host.OpenedURL = url;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Writable and fixed at 1280 by 800 here; Unity's are read-only and report the real
		/// display.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
	}

	public enum KeyCode { C, E, F, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Host.keys.Contains(key);
		}

		/// <summary>
		/// A button or axis never set through Host reads as up or 0; Unity throws an
		/// ArgumentException for a name missing from its input settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName)
		{
			return Host.buttons.Contains(buttonName);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return Host.axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory and cleared by Host.Reset; Unity stores player prefs on disk between
		/// runs.
		/// </summary>
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Resources
	{
		/// <summary>A Texture2D named path when Resources/path.png lies in the program's folder.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Ignores the type and sees only PNG files on disk, returning a bare Texture2D; Unity
			// loads any asset type from built resources.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			return File.Exists(file) ? new Texture2D { name = path } : null;
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying;

		/// <summary>Each clip played with PlayOneShot, for the host to read.</summary>
		public readonly List<AudioClip> OneShots = new List<AudioClip>();

		public void Play()
		{
			isPlaying = true;
		}

		public void PlayOneShot(AudioClip clip)
		{
			OneShots.Add(clip);
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public bool Play()
		{
			isPlaying = true;
			return true;
		}
	}

	public struct AnimatorStateInfo
	{
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public static int StringToHash(string name)
		{
			return name.GetHashCode();
		}

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			return floats.TryGetValue(name, out value) ? value : 0f;
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo();
		}
	}

	public class LineRenderer : Behaviour
	{
		private readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;

		/// <summary>
		/// Only stores the target; nothing moves, unlike Unity's agent.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}
	}

	public class Rigidbody : Component
	{
	}

	/// <summary>Every collider is a sphere of radius around its transform's position.</summary>
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public float height = 2f;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		private static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject o in Host.objects)
				foreach (Component c in o.components)
					if (c is Collider && ((Collider)c).enabled && o.activeInHierarchy) found.Add((Collider)c);
			return found;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>The nearest sphere the ray enters within distance; one holding its start is skipped.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach (Collider c in Colliders())
			{
				Vector3 toCenter = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction);
				float gap = c.radius * c.radius - (Vector3.Dot(toCenter, toCenter) - along * along);
				if (toCenter.magnitude <= c.radius || gap < 0f) continue;
				float enter = along - (float)Math.Sqrt(gap);
				if (enter < 0f || enter > nearest) continue;
				nearest = enter;
				hitInfo.point = ray.origin + ray.direction * enter;
				hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().FindAll(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
	}

	public static class GUI
	{
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		private static Rect Draw(Rect position, string text)
		{
			Vector3 min = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0f));
			Vector3 max = matrix.MultiplyPoint3x4(new Vector3(position.x + position.width, position.y + position.height, 0f));
			Rect screen = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
			Host.Drawn.Add(new KeyValuePair<Rect, string>(screen, text));
			return screen;
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Draw(position, text);
		}

		public static void Label(Rect position, string text)
		{
			Draw(position, text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw(position, text);
		}

		/// <summary>True when this frame's click falls in the button, which then takes it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect screen = Draw(position, text);
			if (Host.click == null || !screen.Contains(Host.click.Value)) return false;
			Host.click = null;
			return true;
		}

		public static bool Button(Rect position, Texture image)
		{
			// Ignores the image and draws as a button with empty text.
			return Button(position, string.Empty, null);
		}
	}
}
