using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the scene that the host builds, with new saved values, and drives it as a player does.</summary>
public static class Play
{
	public const string Stage1 = "click Canvas PlayMenu Canvas/listlv/scroll/content/page1/lv1/number";
	public const string Stage2 = "click Canvas PlayMenu Canvas/listlv/scroll/content/page1/lv2/number";

	/// <summary>A new run; the web goes to a closed port on this machine unless proxy names another.</summary>
	public static void New(string prefs = null, string proxy = "http://127.0.0.1:9")
	{
		HttpClient.DefaultProxy = new WebProxy(proxy);
		Host.Start(prefs ?? Path.GetTempFileName());
	}

	public static void Run(params string[] lines)
	{
		foreach (var line in lines) Host.Run(line);
	}

	/// <summary>What the host prints while it runs the lines.</summary>
	public static string Said(params string[] lines)
	{
		var said = new StringWriter();
		var was = System.Console.Out;
		System.Console.SetOut(said);
		try { Run(lines); }
		finally { System.Console.SetOut(was); }
		return said.ToString().Trim();
	}

	public static void Wait(float seconds) => Host.Wait(seconds);

	/// <summary>Steps frames until the condition holds, for a minute of game time at most.</summary>
	public static void Until(System.Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++) Engine.Step();
		Assert.True(done());
	}
	public static GameObject Find(string path) => Engine.Find(path);
	public static bool On(string path) => Engine.Find(path)?.activeSelf == true;
	public static string Text(string path) => Engine.Find(path).GetComponent<Text>().text;
	public static int Plays(string path) => Engine.Find(path).GetComponent<AudioSource>().plays;
	public static int Count(string name) => Engine.roots.Count(g => g.name == name);
	public static Vector3 Player => Playermuving.Instance.transform.position;

	/// <summary>Starts stage 1 and waits until play has begun and the tank can move.</summary>
	public static void Stage()
	{
		Run(Stage1);
		Wait(3);
	}

	/// <summary>Puts the bonus item with that tag where the tank stands, for one frame.</summary>
	public static void Pick(string tag)
	{
		Object.Instantiate(ManaGer.Instance.allitem.First(i => i.tag == tag), Player, Quaternion.identity);
		Engine.Step();
	}
}
