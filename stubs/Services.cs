// Stand-in for the Unity engine, not Unity itself: time, keys, saved values, resources, the web,
// the application and the plain components (camera, animator, sound, body, collider).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	/// <summary>Keys that the host presses and releases; down and up last one frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static void Press(KeyCode key) { held.Add(key); down.Add(key); }
		public static void Release(KeyCode key) { held.Remove(key); up.Add(key); }
		internal static void EndFrame() { down.Clear(); up.Clear(); }
	}

	/// <summary>Int values, kept in the file at path on Save; setting path loads that file.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		static string file = "playerprefs.txt";

		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values = File.Exists(value) ? File.ReadAllLines(value).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
		}

		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
	}

	/// <summary>Text from Resources/&lt;path&gt;.txt beside the program, else a prefab the host registered.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(file)) return new TextAsset(File.ReadAllText(file));
			return prefabs.TryGetValue(path, out var prefab) ? prefab : null;
		}

		public static Object Load(string path, Type type)
		{
			var found = Load(path);
			return type.IsInstanceOfType(found) ? found : null;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
		public override string ToString() => text;
	}

	/// <summary>A real HTTP GET through HttpClient, which honours the http_proxy setting.</summary>
	public class WWW
	{
		readonly Task<string> answer;
		string failed;

		public WWW(string url) { answer = Get(url); }

		async Task<string> Get(string url)
		{
			try
			{
				using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					return await client.GetStringAsync(url).ConfigureAwait(false);
			}
			catch (Exception e)
			{
				failed = e.Message;
				return "";
			}
		}

		internal void Wait() => answer.Wait();
		public string text => answer.Result;
		public string error { get { Wait(); return failed; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	public class AsyncOperation { }

	public class HideInInspector : Attribute { }

	/// <summary>OpenURL prints the address; Quit and LoadLevel are handed to the host.</summary>
	public static class Application
	{
		public static event Action quitting;
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
		public static void Quit() => quitting?.Invoke();
		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	/// <summary>The log goes to standard error, apart from what the host shows.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize;
		public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c != null && c.gameObject.tag == "MainCamera");
	}

	/// <summary>Keeps its parameters (a trigger is kept as true) and the state played.</summary>
	public class Animator : Behaviour
	{
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string state;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetTrigger(string name) => parameters[name] = true;
		public void Play(string stateName) => state = stateName;
	}

	/// <summary>Counts its Play calls.</summary>
	public class AudioSource : Behaviour
	{
		public int plays;
		public void Play() => plays++;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	/// <summary>A sphere round the object's position.</summary>
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public class SphereCollider : Collider { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is built anew at the start of the next frame.</summary>
		public static void LoadScene(int sceneBuildIndex) => Engine.load = true;
	}
}
