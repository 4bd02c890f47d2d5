/*
 * Creates every object the game scripts look up as named empty objects, then hands them to the
 * scripts by assigning their fields directly: camera and sound sources, the sound manager, the
 * canvas tree wired into UImanager, then the field through BuildField and the player through
 * BuildPlayer. The order of names passed to Make fixes child indices, which Hide and the scripts
 * reach by number, so reordering names changes what GetChild returns. Objects passed to
 * Engine.Prefab leave the scene and serve only as templates to copy. In the host's engine Awake
 * runs inside AddComponent, so fields assigned after it are first seen from Start on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that the scripts look up, with plain empty objects in place of art.
/// Objects are made in the order their Start must run: the sound manager seeds the sound setting
/// before UImanager reads it.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Player start, also the base for the aim point 3 ahead on z and for the move target; the
	/// tests expect the player back at exactly (2.281, 0.12, 0) after a respawn or restart.
	/// </summary>
	static readonly Vector3 spawn = new Vector3(2.281f, 0.12f, 0);

	public static void Build()
	{
		var camera = Make("Main Camera", null, new Vector3(3, 10, 3));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographic = true;
		camera.AddComponent<managercamera>();
		camera.AddComponent<Camfolow>();
		// Thirteen sources as children 0-12, so each number matches its index: i = 8 gives sound8,
		// which the tests read as Main Camera/sound8, while index 1 is named move and starts
		// inactive.
		for (int i = 0; i < 13; i++) Sound(i == 1 ? "move" : "sound" + i, camera).SetActive(i != 1);

		// Child order is intro 0, an empty sound1 1, the bullets pool 2, sound3-sound5 at 3-5 and
		// win 6; sound1 and sound3-sound5 get no AudioSource.
		var sound = Make("Sound");
		sound.AddComponent<Soundmanger>();
		Sound("intro", sound);
		Make("sound1", sound);
		var pool = Make("bullets", sound);
		for (int i = 0; i < 4; i++) Sound("bullet" + i, pool).SetActive(false);
		for (int i = 3; i < 6; i++) Make("sound" + i, sound);
		Sound("win", sound);

		var canvas = Make("Canvas");
		var ui = canvas.AddComponent<UImanager>();
		canvas.AddComponent<Animator>();
		canvas.AddComponent<AudioSource>();
		ui._mainmenu = Make("mainmenu", canvas);
		ui._soundsettinginmainmenu = Toggle("sound", ui._mainmenu);
		// listlv gets title and back first, so scroll is its child 2; the resulting path is the
		// List constant the tests use.
		var content = Make("content", Make("scroll", Make("listlv", canvas, "title", "back")));
		var page = Make("page1", content);
		for (int i = 1; i <= 3; i++)
		{
			// Each level button has play at 0, lock at 1, then stars at 2 and number at 3; the
			// tests expect lv1's lock hidden and lv2's shown at launch.
			var button = Make("lv" + i, page, "play", "lock");
			var stars = Make("stars", button, "frame1", "frame2", "frame3");
			Make("star", stars, "1", "2", "3");
			Label("number", button);
		}
		ui._sowmenusceen = Make("game", canvas);
		ui._sowmenusceen.AddComponent<Animator>();
		var play = ui._playmenu = Make("play", ui._sowmenusceen);
		ui._txtlife = Label("life", play);
		ui.nowscoretxt = Label("score", play);
		ui.besscore = Label("best", play);
		ui.texlv = Label("level", play);
		ui.texlvstate = Label("state", play);
		ui.shownowenamy = Label("enemies", play);
		ui._txtstay = Label("ready", play).gameObject;
		ui._txtlost = Label("lost", play);
		ui._soundsetting = Toggle("sound", play);
		// Children are paused 0, pausebtn 1, controls 2, panel 3; hiding 0 and 3 leaves only the
		// pause button and controls showing.
		Hide(Make("pause", play, "paused", "pausebtn", "controls", "panel"), 0, 3);
		Make("view", play, "2d");
		// Hiding child 1 leaves up shown and down hidden, the released state of the fire button.
		Hide(Make("fire", play, "up", "down"), 1);
		ui.getmuving = Hide(Make("move", play, "up", "down", "right", "left"), 0, 1, 2, 3);
		var result = ui._lostmenu = Make("result", ui._sowmenusceen);
		ui._btn_neck = Make("next", result);
		ui._btn_again = Make("again", result);
		ui._btn_hoame = Make("home", result);
		ui._txt_atltol = Label("total", result);
		ui._txt_nowscore = Label("score", result);
		ui._txt_bestscore = Label("best", result);
		ui.showdelay = Label("count", result);
		ui._txt_state = Label("state", result);
		ui.aniamtionshowbestcoin = Make("newbest", result);
		ui.aniamtionshowbestcoin.AddComponent<Animator>();
		ui._showwinlv = Make("stars", result);
		var won = Make("star", Make("panel", ui._showwinlv, "frame1", "frame2", "frame3"));
		for (int i = 1; i <= 3; i++) Make(i.ToString(), won).AddComponent<Image>();
		Make("backtomain", canvas).SetActive(false);
		ui.SHOW = Label("fps", canvas);
		var popups = Make("popups", canvas);
		popups.AddComponent<Canvatword>();
		var texts = Make("texts", popups);
		for (int i = 0; i < 5; i++) Label("popup" + i, texts);
		var hud = Make("items", canvas);
		hud.AddComponent<Showitemmanager>().getiyem = hud;
		// Item children follow this order, time at 0 to gun at 6; each timer Image starts
		// disabled, and only star gets a count Text reading 0 beside its timer.
		foreach (var item in new[] { "time", "add", "star", "upbost", "bv", "bom", "gun" })
		{
			var timer = Make("timer", Make(item, hud)).AddComponent<Image>();
			timer.enabled = false;
			if (item == "star") Label("count", timer.transform.parent.gameObject).text = "0";
		}
		var escape = Make("escape", canvas);
		escape.AddComponent<EscapeEvent>().panelshowexit = Make("exitpanel", escape);
		escape.transform.GetChild(0).gameObject.SetActive(false);
		var more = Make("moregames", canvas);
		// panel is the more-games panel; BuildField also gives it to ManaGer.showads, so both
		// scripts share one object, and its name label is made next through child 0.
		var panel = more.AddComponent<Loaddatajson>().showads = Make("panel", more);
		Label("name", more.transform.GetChild(0).gameObject);
		Make("input", canvas).AddComponent<UImanagerinput>();
		Make("ads", canvas).AddComponent<GoogleMobileAdsDemoScript>();

		// Field and player come last because BuildPlayer finds the fire button under ui._playmenu,
		// which must already exist.
		BuildField(panel);
		BuildPlayer(ui);
	}

	static void BuildField(GameObject moregames)
	{
		var field = Make("ManaGer");
		field.transform.eulerAngles = new Vector3(0, 180, 0);
		var manager = field.AddComponent<ManaGer>();
		manager.showads = moregames;
		field.AddComponent<Loaddatalv>();
		// Spawn points at x = 0.12 + 2.88 i, giving 0.12, 3.00 and 5.88, all at z 6; the host adds
		// positions without rotating, so the field's 180° turn leaves these x values as given.
		for (int i = 0; i < 3; i++) manager._creareemty.Add(Make("spawn" + (i + 1), field, new Vector3(0.12f + 2.88f * i, 0.12f, 6)).transform);
		var enemies = new[] { Enemy("emty1"), Enemy("emty2"), Enemy("emty3"), Enemy("emty4") };
		var thrower = enemies[1].AddComponent<ThrowSimulation>();
		thrower.rada = Make("radar", enemies[1]);
		var audi = Make("audi", enemies[1]);
		Sound("launch", audi);
		Sound("impact", audi);
		var lob = Make("lob", null, default(Vector3), "effect");
		lob.AddComponent<SphereCollider>();
		lob.transform.GetChild(0).gameObject.SetActive(false);
		thrower.danrada = Engine.Prefab(lob);
		thrower.ngamrada = Engine.Prefab(Make("marker"));
		// Prefab drops each enemy, with its children, from the scene and the stepped components;
		// their scripts already ran Awake when added, and each Instantiate copy gets its own Awake
		// and later Start.
		foreach (var enemy in enemies) Engine.Prefab(enemy);
		manager.emty1 = enemies[0];
		manager.emty2 = enemies[1];
		manager.emty3 = enemies[2];
		manager.emty4 = enemies[3];
		foreach (var tag in new[] { "item_undying", "item_dieall", "item_Freeze", "item_life", "item_upmybos", "item_star", "item_gun2" })
		{
			var item = Make(tag);
			item.tag = tag;
			item.AddComponent<SphereCollider>();
			manager.allitem.Add(Engine.Prefab(item));
		}
		manager._tille = Engine.Prefab(Make("brick"));
		manager.iron = Engine.Prefab(Make("iron"));
		manager.tree = Engine.Prefab(Make("tree"));
		manager.water = Engine.Prefab(Make("water"));
		manager.makeeffct = Engine.Prefab(Make("explode"));
		// Each pool gets three inactive objects, which the tests expect handed out in turn, 0, 1,
		// 2, then 0 again.
		Pool("playerbullets", field, manager.bulletplayer);
		Pool("enemybullets", field, manager.bulletemty);
		Pool("guneffects", field, manager.getlisteffctgun);
		var boss = Make("Boss", null, default(Vector3), "iron", "wall");
		foreach (Transform part in boss.transform) part.gameObject.SetActive(false);
		Engine.Prefab(boss, "bos/Boss");
	}

	static void BuildPlayer(UImanager ui)
	{
		// Children by index: tank 0, play3D 1, shield 2, arrow 3, nap 4, sungmay 5, turret 6,
		// undying 7, appear 8; below, index 7 is hidden and the others are looked up by name.
		var player = Make("Player", null, spawn, "tank", "play3D", "shield", "arrow", "nap", "sungmay", "turret", "undying", "appear");
		var moving = player.AddComponent<Playermuving>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<Animator>();
		player.AddComponent<SphereCollider>();
		player.transform.GetChild(7).gameObject.SetActive(false);
		moving._speed = 1;
		moving.px = Make("gun", player.transform.Find("play3D").gameObject, new Vector3(0, 0, 0.12f));
		moving._showplayer = player.transform.Find("appear").gameObject;
		Make("flash", moving._showplayer).SetActive(false);
		moving.Rotaygun = player.transform.Find("turret").gameObject;
		moving.tagetlockat = Make("aim", null, spawn + new Vector3(0, 0, 3)).transform;
		moving._muvingtaget = Make("movetarget", null, spawn);
		moving.make = ui._playmenu.transform.Find("fire").gameObject;
		moving.bullet = Engine.Prefab(Make("shot"));
		moving.sungfect = Engine.Prefab(Make("muzzle"));
		moving.MakeEffctDie = Engine.Prefab(Make("boom"));
	}

	static GameObject Enemy(string name)
	{
		var enemy = Make(name);
		enemy.AddComponent<Emty>();
		enemy.AddComponent<Animator>();
		Make("health", enemy).AddComponent<Slider>();
		return enemy;
	}

	static void Pool(string name, GameObject parent, List<GameObject> list)
	{
		var holder = Make(name, parent);
		for (int i = 0; i < 3; i++)
		{
			list.Add(Make(name + i, holder));
			list[i].SetActive(false);
		}
	}

	/// <summary>
	/// Indices count children in the order their names were given to Make; the parent is returned
	/// so calls can be chained.
	/// </summary>
	static GameObject Hide(GameObject parent, params int[] children)
	{
		foreach (int i in children) parent.transform.GetChild(i).gameObject.SetActive(false);
		return parent;
	}

	/// <summary>A sound toggle: child 0 shows sound off, child 1 sound on.</summary>
	static GameObject Toggle(string name, GameObject parent) => Make(name, parent, "off", "on");

	static GameObject Sound(string name, GameObject parent)
	{
		var g = Make(name, parent);
		g.AddComponent<AudioSource>();
		return g;
	}

	static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

	/// <summary>
	/// Lets child names follow the parent directly, since in the general overload the third
	/// argument is the position.
	/// </summary>
	static GameObject Make(string name, GameObject parent, params string[] children) => Make(name, parent, default(Vector3), children);

	/// <summary>An empty object at a local position, with empty children of the given names.</summary>
	static GameObject Make(string name, GameObject parent = null, Vector3 local = default(Vector3), params string[] children)
	{
		var g = new GameObject(name);
		// SetParent keeps world position, which changes nothing for an object just made at the
		// origin; localPosition is set afterwards so it counts from the parent.
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = local;
		foreach (var child in children) Make(child, g);
		return g;
	}
}
