using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scene, steps frames of 0.02 s of game time and takes commands
/// from standard input, one a line.
/// </summary>
public static class Host
{
	public static bool quit;

	static Host()
	{
		Application.quitting += () => quit = true;
	}

	public static void Main(string[] args)
	{
		if (Environment.GetEnvironmentVariable("http_proxy") == null)
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:8000");
		Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		while (!quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>Builds the scene at 1920x1080 with its saved values in prefs, and runs its first frame.</summary>
	public static void Start(string prefs)
	{
		PlayerPrefs.path = prefs;
		Screen.SetResolution(1920, 1080, true);
		Time.timeScale = 1;
		Engine.build = Scene.Build;
		Engine.Load();
		Engine.Step();
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string Word(int i, string what) => i < words.Length ? words[i] : throw new ArgumentException(words[0] + ": missing " + what);
		try
		{
			switch (words[0])
			{
				case "key":
					Hold(Key(Word(1, "key")), 0);
					break;
				case "hold":
					Hold(Key(Word(1, "key")), Number(Word(2, "seconds")));
					break;
				case "click":
					Click(Find(Word(1, "path")), Word(2, "method"), words.Length > 3 ? words[3] : null);
					break;
				case "wait":
					Wait(Number(Word(1, "seconds")));
					break;
				case "show":
					Word(1, "path");
					Show(Find(string.Join(" ", words.Skip(1))).transform, "");
					break;
				case "quit":
					quit = true;
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}
		catch (ArgumentException e) { Console.WriteLine(e.Message); }
	}

	static KeyCode Key(string name) => Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(key) ? key : throw new ArgumentException("no key " + name);
	static float Number(string word) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : throw new ArgumentException("not a number: " + word);
	static GameObject Find(string path) => Engine.Find(path) ?? throw new ArgumentException("no object " + path);

	/// <summary>Steps as many frames as that much game time takes.</summary>
	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Engine.frame); i > 0; i--) Engine.Step();
	}

	/// <summary>Presses the key, keeps it down for that long (one frame at least), then releases it.</summary>
	static void Hold(KeyCode key, float seconds)
	{
		Input.Press(key);
		Wait(Math.Max(seconds, Engine.frame));
		Input.Release(key);
		Engine.Step();
	}

	/// <summary>Calls a public method on the object's component that has it, as a button does.</summary>
	static void Click(GameObject target, string method, string arg)
	{
		var c = target.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(method) != null);
		if (c == null)
		{
			Console.WriteLine("no " + method + " on " + target.name);
			return;
		}
		var m = c.GetType().GetMethod(method);
		var p = m.GetParameters();
		try { m.Invoke(c, p.Length == 0 ? null : new[] { Argument(p[0].ParameterType, arg) }); }
		catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.Message); }
	}

	static object Argument(Type type, string arg)
	{
		if (type == typeof(string)) return arg;
		if (arg == null) throw new ArgumentException("missing argument: " + type.Name);
		if (type == typeof(int)) return (int)Number(arg);
		if (type == typeof(float)) return Number(arg);
		if (type == typeof(bool)) return Number(arg) != 0;
		var g = Find(arg);
		return type == typeof(GameObject) ? g : (object)g.GetComponent(type);
	}

	/// <summary>Prints the object and all under it: name, on or off, position, and what its widgets hold.</summary>
	static void Show(Transform t, string indent)
	{
		var line = indent + t.name + (t.gameObject.activeSelf ? " on " : " off ") + t.position;
		var text = t.GetComponent<Text>();
		if (text != null) line += " text=\"" + text.text + "\"" + (text.enabled ? "" : " hidden");
		var image = t.GetComponent<Image>();
		if (image != null) line += " fill=" + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture) + (image.enabled ? " shown" : " hidden");
		var sound = t.GetComponent<AudioSource>();
		if (sound != null) line += " plays=" + sound.plays;
		Console.WriteLine(line);
		foreach (Transform child in t) Show(child, indent + "  ");
	}
}
