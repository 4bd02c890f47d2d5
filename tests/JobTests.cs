/*
 * Plays the game end to end on the host's stepped engine, one test per feature: each starts with
 * New, feeds scripted steps such as click Canvas Pause or hold UpArrow 0.3 through Run, waits with
 * Wait or Until, then checks objects by their path from the root, whether they show, their texts,
 * saved PlayerPrefs and how often a sound played. Since every frame is 0.02 s of game time, waits
 * are multiples of it, and several tests check a timer on both sides of a single frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test a job, each through the scene and frames of the host.</summary>
public class JobTests
{
	const string List = "Canvas/listlv/scroll/content/page1/";

	[Fact]
	public void LaunchShowsMenuStagesSoundAndCamera()
	{
		New();
		Assert.True(On("Canvas/mainmenu"));
		Assert.False(On("Canvas/game"));
		Assert.False(On(List + "lv1/lock"));
		Assert.True(On(List + "lv2/lock"));
		Assert.Equal("3", Text(List + "lv3/number"));
		Assert.True(On("Canvas/mainmenu/sound/on") && On("Canvas/game/play/sound/on"));
		Assert.Equal(3.45f, Find("Main Camera").GetComponent<Camera>().orthographicSize);
		Wait(1);
		// One second is 50 frames of 0.02 s, so the counter reads 50.
		Assert.Equal("FPS : 50", Text("Canvas/fps"));
	}

	[Fact]
	public void PlayBuildsTheStageAndStartsAfterTheReadyText()
	{
		New();
		Run(Stage1);
		Assert.Equal("STATE 1", Text("Canvas/game/play/state"));
		Assert.True(On("Canvas/game/play/ready"));
		Assert.Equal(1, Plays("Sound/intro"));
		Assert.Equal(2 * 48, Count("brick(Clone)"));
		Assert.Contains(Engine.roots, g => g.name == "water(Clone)" && g.transform.position == new Vector3(1.44f, -0.24f, 1.44f));
		Assert.Equal(1, Count("Boss(Clone)"));
		Assert.Equal(new[] { 0, 0, 0 }, Loaddatalv.Instance.countemty1);
		Assert.Equal(new Vector3(2.281f, 0.12f, 0), Player);
		// The ready text lasts 1.2 s: after 1.18 s play has not begun, and one frame later it has.
		Wait(1.18f);
		Assert.False(ManaGer._isplay);
		Wait(0.02f);
		Assert.True(ManaGer._isplay);
		Assert.False(On("Canvas/game/play/ready"));
	}

	[Fact]
	public void EnemiesArriveEveryOneAndAHalfSecondsUpToFour()
	{
		New();
		Run(Stage1);
		// No enemy by 2.66 s; Until then steps to the first arrival, when a spawn marker shows and
		// the counter drops to 19/20.
		Wait(2.66f);
		Assert.Null(Find("emty1(Clone)"));
		Until(() => Find("emty1(Clone)") != null);
		Assert.True(On("ManaGer/spawn1") || On("ManaGer/spawn2") || On("ManaGer/spawn3"));
		Assert.Equal("19/20", Text("Canvas/game/play/enemies"));
		// The new enemy stays hidden for 0.8 s: still off after 0.78 s, on one frame later.
		Wait(0.78f);
		Assert.False(On("emty1(Clone)"));
		Wait(0.02f);
		Assert.True(On("emty1(Clone)"));
		Assert.Equal(100, Find("emty1(Clone)").GetComponent<Emty>().head);
		Wait(4.6f);
		var second = Find("emty2(Clone)").GetComponent<Emty>();
		Assert.Equal(new[] { 200, 3 }, new[] { second.head, second.levelenamy });
		Assert.Equal(200, second.GetComponentInChildren<Slider>().value);
		Wait(3);
		Assert.Equal(4, ManaGer.Instance._emtyinsceen.Count);
		Assert.Equal("16/20", Text("Canvas/game/play/enemies"));
	}

	[Fact]
	public void ArrowKeysAndButtonsDriveTheTankOnTheGrid()
	{
		New();
		Stage();
		Run("hold UpArrow 0.3");
		Assert.True(Player.z > 0.25f);
		Wait(0.5f);
		Assert.True(Vector3.Distance(new Vector3(2.28f, 0.12f, 0.24f), Player) < 0.001f);
		Run("click Player MuvingPlayer 4", "wait 0.5", "click Player ExitMuving");
		// MuvingPlayer 4 turns the hull to 90° and moves it along +x.
		Assert.Equal(90, Find("Player/play3D").transform.eulerAngles.y);
		Assert.True(Player.x > 2.7f);
		// In the other view two LeftArrow presses leave the hull at 270°, and UpArrow then moves
		// it toward -x.
		Run("click Canvas OnChangeview Canvas/game/play/view", "key LeftArrow", "key LeftArrow");
		Assert.Equal(270, Find("Player/play3D").transform.eulerAngles.y);
		var x = Player.x;
		Run("hold UpArrow 0.5");
		Assert.True(Player.x < x - 0.4f);
		Find("Player/play3D").transform.eulerAngles = new Vector3(0, 89.9999f, 0);
		x = Player.x;
		Run("hold UpArrow 0.5");
		Assert.True(Player.x > x + 0.4f);
		var turret = Find("Player/turret").transform;
		// Aim 3 units toward -x: the turret turns gradually, only partway after one frame, and
		// ends within 0.5° of 270° after a second.
		Find("aim").transform.position = turret.position + new Vector3(-3, 0, 0);
		Engine.Step();
		Assert.InRange(turret.eulerAngles.y, 271f, 355f);
		Wait(1);
		Assert.Equal(270, turret.eulerAngles.y, 0.5);
	}

	[Fact]
	public void FireShootsOnceWithTheMuzzleEffect()
	{
		New();
		Stage();
		Run("click Player GetBullet 1");
		Assert.True(On("Canvas/game/play/fire/down") && !On("Canvas/game/play/fire/up"));
		Assert.Equal(1, Count("shot(Clone)"));
		Assert.Equal(1, Count("muzzle(Clone)"));
		// 0.6 s later the muzzle effect is gone, a second press leaves one shot, and releasing
		// shows up again.
		Run("wait 0.6", "click Player GetBullet 1", "click Player GetBullet 0");
		Assert.Equal(1, Count("shot(Clone)"));
		Assert.Equal(0, Count("muzzle(Clone)"));
		Assert.True(On("Canvas/game/play/fire/up"));
	}

	[Fact]
	public void BonusItemsGivePointsPopupsTimersAndEffects()
	{
		New();
		Stage();
		// Five seconds puts play past the ready text and brings the first enemy, which the freeze
		// check below needs.
		Wait(5);
		Pick("item_life");
		Assert.Equal("3", Text("Canvas/game/play/life"));
		Assert.Equal("500", Text("Canvas/game/play/score"));
		Assert.Equal("500", Text("Canvas/popups/texts/popup0"));
		Assert.True(Find("Canvas/items/add/timer").GetComponent<Image>().enabled);
		Pick("item_star");
		Assert.Equal(1, Playermuving._star);
		Assert.Equal("1", Text("Canvas/items/star/count"));
		Assert.True(Find("Canvas/items/star/timer").GetComponent<Image>().enabled);
		Pick("item_undying");
		Assert.True(Playermuving.Instance._neverdie && On("Player/undying"));
		Pick("item_gun2");
		Assert.Equal(3, Playermuving._star);
		Assert.True(Find("Canvas/items/gun/timer").GetComponent<Image>().enabled);
		Pick("item_Freeze");
		Assert.True(ManaGer._itemFreeze);
		var enemy = Find("emty1(Clone)").transform.position;
		// A second freeze 20 s in must extend it: after 59 s more the enemy has not moved, and 2 s
		// later freeze is over.
		Wait(20);
		Pick("item_Freeze");
		Wait(39);
		Assert.Equal(enemy, Find("emty1(Clone)").transform.position);
		Wait(2);
		Assert.False(ManaGer._itemFreeze);
		Assert.Equal("3000", Text("Canvas/game/play/score"));
		Assert.Equal(0, Count("item_life(Clone)"));
		Assert.Equal(Vector3.zero, Find("Canvas/popups").transform.position);
	}

	[Fact]
	public void RandomItemLandsOnACellReplacesTheLastAndGoes()
	{
		New();
		Stage();
		Run("click ManaGer GetRandumItem", "click ManaGer GetRandumItem");
		var item = Assert.Single(ManaGer.Instance.listgameitem);
		Assert.Equal(1, Engine.roots.Count(g => g.name.StartsWith("item_")));
		// Cells are 0.24 wide starting at 0.12, so x = 1.56 gives (1.56 - 0.12) / 0.24 = 6; the
		// item must lie within 0.01 of a whole cell and at y 0.
		var cell = (item.transform.position.x - 0.12f) / 0.24f;
		Assert.True(Math.Abs(cell - Math.Round(cell)) < 0.01 && item.transform.position.y == 0);
		Wait(20.1f);
		// After about 20 s the item is destroyed, and the engine's == makes a destroyed object
		// equal null.
		Assert.True(item == null);
	}

	[Fact]
	public void DyingSpendsALifeAndRespawnsShielded()
	{
		New();
		Stage();
		// Dying after a move leaves one explosion and hides the hull; 2 s later the life counter
		// reads 1 and the player is back at spawn, shielded, at star level 2.
		Run("hold UpArrow 0.5", "wait 5", "click Player Die");
		Assert.Equal(1, Count("boom(Clone)"));
		Assert.False(On("Player/play3D"));
		Wait(2);
		Assert.Equal("1", Text("Canvas/game/play/life"));
		Assert.Equal(new Vector3(2.281f, 0.12f, 0), Player);
		Assert.True(On("Player/shield"));
		Assert.Equal(2, Playermuving.GetStarlv);
	}

	[Fact]
	public void LoseScreenFlashesThenShowsTheResult()
	{
		New();
		Stage();
		Run("click Canvas LostMenu 0");
		Assert.True(On("Canvas/game/play/lost"));
		// 1.55 s into the lose flash the text is fully green; 2.5 s later the result offers again
		// and home but not next.
		Wait(1.55f);
		Assert.Equal(1, Find("Canvas/game/play/lost").GetComponent<Text>().color.g);
		Wait(2.5f);
		Assert.True(On("Canvas/game/result/again") && On("Canvas/game/result/home") && !On("Canvas/game/result/next"));
		Assert.Equal("3/20", Text("Canvas/game/result/total"));
		Assert.Equal("state 1", Text("Canvas/game/result/state"));
		Assert.Equal(1, Plays("Main Camera/sound8"));
	}

	[Fact]
	public void WinSavesStarsAndNextStageUnlocks()
	{
		New();
		Stage();
		// Five rounds of 6.1 s, each ending with a kill-all pickup, lead to the win result 4.5 s
		// later.
		for (int i = 0; i < 5; i++)
		{
			Wait(6.1f);
			Pick("item_dieall");
		}
		Wait(4.5f);
		Assert.True(On("Canvas/game/result/next") && !On("Canvas/game/result/again"));
		Assert.Equal("2500", Text("Canvas/game/result/count"));
		// The 2500 total is saved as the high score, along with three stars for stage 1.
		Assert.Equal(2500, PlayerPrefs.GetInt("hightscore"));
		Assert.True(On("Canvas/game/result/newbest"));
		Assert.Equal(3, PlayerPrefs.GetInt("starlv1"));
		Run("click Canvas voidNecklv");
		// Next stage saves stage 2 as open, and back on the menu lv1 shows its third star and lv2
		// its play button.
		Assert.Equal(2, PlayerPrefs.GetInt("dataopenlv"));
		Assert.Equal("STATE 2", Text("Canvas/game/play/state"));
		Run("click Canvas BackToMainmenu", "wait 0.02");
		Assert.True(On("Canvas/mainmenu"));
		Assert.True(On(List + "lv1/stars/star/3") && On(List + "lv2/play"));
	}

	[Fact]
	public void AgainRestartsAndHomeAsksFirst()
	{
		New();
		Stage();
		Run("hold UpArrow 0.5", "click Canvas PlayGain");
		Assert.Equal(new Vector3(2.281f, 0.12f, 0), Player);
		Assert.Equal("STATE 1", Text("Canvas/game/play/state"));
		Run("click Canvas ShowBackTomain Canvas/backtomain");
		Assert.True(On("Canvas/backtomain") && Time.timeScale == 0);
		Run("click Canvas HideBackTomain Canvas/backtomain");
		Assert.True(!On("Canvas/backtomain") && Time.timeScale == 1);
	}

	[Fact]
	public void PauseAndInfoStopAndStartTime()
	{
		New();
		Stage();
		// Pause stops time, so holding UpArrow for a second leaves the player where it was; info
		// keeps time stopped until closed.
		Run("click Canvas Pause Canvas/game/play/pause");
		Assert.True(On("Canvas/game/play/pause/panel") && Time.timeScale == 0);
		var at = Player;
		Run("hold UpArrow 1");
		Assert.Equal(at, Player);
		Run("click Canvas Pause Canvas/game/play/pause", "click Canvas OpenInfo 1");
		Assert.Equal(0, Time.timeScale);
		Run("click Canvas OpenInfo 0");
		Assert.True(!On("Canvas/game/play/pause/panel") && Time.timeScale == 1);
	}

	[Fact]
	public void SoundSettingIsKeptAndSilencesEverySound()
	{
		// Both New calls share this prefs file, so sound turned off before the second call must
		// still be off after it.
		var prefs = Path.GetTempFileName();
		New(prefs);
		Run("click Canvas SetingSound Canvas/mainmenu/sound");
		Assert.True(On("Canvas/mainmenu/sound/off"));
		New(prefs);
		Assert.False(Soundmanger._pnensound);
		Assert.True(On("Canvas/game/play/sound/off"));
		Stage();
		Soundmanger.Instance.GetSoundBullet();
		Soundmanger.Instance.PlaysowWin();
		Run("click Canvas/input GetObject Canvas/fps", "click Canvas LostMenu 0", "wait 5");
		// The sum is 0 only if none of the five sounds played.
		Assert.Equal(0, Plays("Sound/intro") + Plays("Sound/bullets/bullet0") + Plays("Sound/win") + Plays("Main Camera/sound8") + Plays("Main Camera/sound11"));
	}

	[Fact]
	public void ViewSwitchesTo3DFollowingAndBack()
	{
		New();
		Stage();
		var start = Find("Main Camera").transform.position;
		// In 3D the camera is not orthographic, the 2d marker is hidden, and the camera follows
		// the player by the same offset it moved, within 0.01; back in 2D it returns exactly to
		// its start.
		Run("click Canvas OnChangeview Canvas/game/play/view", "hold UpArrow 0.5", "wait 0.5");
		Assert.False(Find("Main Camera").GetComponent<Camera>().orthographic || On("Canvas/game/play/view/2d"));
		Assert.True(Player.z > 0.4f);
		Assert.True(Vector3.Distance(start + (Player - new Vector3(2.281f, 0.12f, 0)), Find("Main Camera").transform.position) < 0.01f);
		Run("click Canvas OnChangeview Canvas/game/play/view", "wait 0.02");
		Assert.True(Find("Main Camera").GetComponent<Camera>().orthographic && On("Canvas/game/play/view/2d"));
		Assert.Equal(start, Find("Main Camera").transform.position);
		Assert.Equal(Playermuving.Styleview.vew2d, Playermuving.Instance.getview);
	}

	[Fact]
	public void BackKeyOpensAndClosesTheExitPanelAndExitQuits()
	{
		New();
		var animator = Find("Canvas").GetComponent<Animator>();
		Run("key Escape");
		// Each Escape press sets a trigger on the canvas Animator: exit when opening, closeexit
		// when closing.
		Assert.True(On("Canvas/escape/exitpanel") && animator.parameters.ContainsKey("exit"));
		Run("key Escape");
		Assert.True(!On("Canvas/escape/exitpanel") && animator.parameters.ContainsKey("closeexit"));
		Run("click Canvas/escape SetStyle 2", "key Escape");
		Assert.True(animator.parameters.ContainsKey("closelistmenu"));
		Host.quit = false;
		Run("click Canvas ExitGame");
		Assert.True(Host.quit);
	}

	[Fact]
	public void MoreGamesShowsAGameFromTheListAndOpensIt()
	{
		New();
		Wait(0.02f);
		Assert.False(On("Canvas/moregames/panel"));
		// Port 0 lets the system pick a free port, which is then passed to New.
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		Task.Run(() => Serve(server));
		New(null, "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		Wait(1.1f);
		// Stop makes AcceptTcpClient throw SocketException, which ends Serve.
		server.Stop();
		Assert.True(On("Canvas/moregames/panel"));
		var name = Text("Canvas/moregames/panel/name");
		Assert.Contains(name, new[] { "Rally", "Chess" });
		Assert.Equal("open http://127.0.0.1/" + name.ToLower(), Said("click Canvas/moregames ClicAds"));
	}

	/// <summary>Answers the connection check and the game list, as a proxy on this machine.</summary>
	static void Serve(TcpListener server)
	{
		const string games = "{\"amount\":{\"number\":2},\"moregame\":{\"1\":{\"name\":\"Rally\",\"link\":\"http://127.0.0.1/rally\",\"icon\":\"http://127.0.0.1/r.png\"},\"2\":{\"name\":\"Chess\",\"link\":\"http://127.0.0.1/chess\",\"icon\":\"http://127.0.0.1/c.png\"}}}";
		try
		{
			while (true)
				using (var client = server.AcceptTcpClient())
				using (var stream = client.GetStream())
				{
					var reader = new StreamReader(stream);
					var request = reader.ReadLine();
					while (reader.ReadLine() != "") { }
					// Only a request naming moregame.txt gets the list; any other path, such as
					// the connection check, gets ok.
					var body = request.Contains("moregame.txt") ? games : "ok";
					// Content-Length counts characters, equal to bytes here since both bodies are
					// ASCII; Connection: close ends each answer with the socket.
					var answer = System.Text.Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
					stream.Write(answer, 0, answer.Length);
				}
		}
		catch (SocketException) { }
	}

	[Fact]
	public void LobbingEnemyMarksThePlayerAndThrows()
	{
		New();
		Stage();
		// The thrower first drops a marker under the player and stops; 1.5 s later it plays launch
		// and moves at 0.8 again.
		Until(() => On("marker(Clone)"));
		var thrower = Find("emty2(Clone)");
		Assert.Equal(new Vector3(2.281f, -0.092f, 0), Find("marker(Clone)").transform.position);
		Assert.Equal(0, thrower.GetComponent<Emty>()._speed);
		Wait(1.5f);
		Assert.Equal(1, Plays("emty2(Clone)/audi/launch"));
		Assert.Equal(0.8f, thrower.GetComponent<Emty>()._speed);
		// Another 1.5 s brings the shell, effect showing, within 0.2 of the player, and the impact
		// sound follows within 0.5 s.
		Wait(1.5f);
		Assert.True(On("lob(Clone)/effect"));
		Assert.True(Vector3.Distance(Find("lob(Clone)").transform.position, Player) < 0.2f);
		Wait(0.5f);
		Assert.Equal(1, Plays("emty2(Clone)/audi/impact"));
	}

	[Fact]
	public void ButtonPulsesWithAClickAndRatingOpens()
	{
		New();
		var button = Find("Canvas/mainmenu").transform;
		// A click shrinks the button below 0.9 by 0.2 s and restores it to 1 by 0.4 s, with one
		// click sound.
		Run("click Canvas/input GetObject Canvas/mainmenu", "wait 0.2");
		Assert.True(button.localScale.x < 0.9f);
		Run("wait 0.2");
		Assert.Equal(new Vector3(1, 1, 1), button.localScale);
		Assert.Equal(1, Plays("Main Camera/sound11"));
		Assert.Equal("open http://127.0.0.1/rate", Said("click Canvas/input OpenRating http://127.0.0.1/rate"));
	}

	[Fact]
	public void AdsShowOnNextStageResultAndHome()
	{
		New();
		Stage();
		var ads = GoogleMobileAdsDemoScript.instance;
		// Next stage shows a banner that is gone within 4 s; after losing and going home, two
		// full-screen ads have been shown in all.
		Run("click Canvas voidNecklv");
		Assert.True(ads.bannerShown);
		Wait(4);
		Assert.False(ads.bannerShown);
		Run("click Canvas LostMenu 0", "click Canvas BackToMainmenu");
		Assert.Equal(2, ads.fullShown);
	}

	[Fact]
	public void PoolsHandOutInTurnAndDoubleGunLastsWhilePlaying()
	{
		New();
		var manager = ManaGer.Instance;
		// Pools hand out in turn: four calls on the three player bullets give 0, 1, 2, 0.
		Assert.Equal(new[] { 0, 1, 2, 0 }, Enumerable.Range(0, 4).Select(i => manager.bulletplayer.IndexOf(manager.GetBulletPlayer())));
		Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 2).Select(i => manager.bulletemty.IndexOf(manager.GetBulletEmty())));
		Assert.Equal(1, manager.getlisteffctgun.IndexOf(manager.ShowEffctgun()));
		Assert.True(manager.getlisteffctgun[1].activeSelf);
		Stage();
		manager.StartCoroutine(manager.GetGunx2());
		// Double gun is still on after 30 s of play and off one second after returning to the
		// menu.
		Wait(30);
		Assert.True(ManaGer._gunx2);
		Run("click Canvas MainMenu", "wait 1");
		Assert.False(ManaGer._gunx2);
	}
}
