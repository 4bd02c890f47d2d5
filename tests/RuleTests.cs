/*
 * Each game test starts a fresh session with New, drives it with scripted steps such as waits, key
 * holds, clicks and item pickups from Play, then checks object paths, label texts, clone counts
 * and ManaGer state. The last test stands alone and feeds text straight to Json.Deserialize.
 */
using System.Collections.Generic;
using System.IO;
using Alledor.MiniJSONlordavio;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules that the jobs rest on, related cases together.</summary>
public class RuleTests
{
	[Fact]
	public void LockedStageOnlyResetsTheScoreLabels()
	{
		New();
		// Stage2 runs with no stage unlocked first, so the test expects the main menu, a score of
		// 0, no play and no bricks.
		Run(Stage2, "wait 2");
		Assert.Equal("STATE 2", Text("Canvas/game/play/state"));
		Assert.Equal("0", Text("Canvas/game/play/score"));
		Assert.True(On("Canvas/mainmenu"));
		Assert.False(ManaGer._isplay);
		Assert.Equal(0, Count("brick(Clone)"));
	}

	[Fact]
	public void ThreeStarsAllowTwoShotsAFifthOfASecondApart()
	{
		New();
		Stage();
		Wait(4);
		Pick("item_gun2");
		// The two clicks come with no wait between them, so only one shot(Clone) is expected.
		Run("click Player GetBullet 1", "click Player GetBullet 1");
		Assert.Equal(1, Count("shot(Clone)"));
		Run("wait 0.22", "click Player GetBullet 1", "wait 0.22", "click Player GetBullet 1");
		Assert.Equal(2, Count("shot(Clone)"));
	}

	[Fact]
	public void NoMovementWhileRespawningOrDeadAndNoSnapAtTheSpawn()
	{
		New();
		var spawn = new Vector3(2.281f, 0.12f, 0);
		// The spawn point is expected to hold through the first hold, a further 6 seconds, and a
		// RightArrow hold after Die.
		Run(Stage1, "wait 0.5", "hold UpArrow 0.5");
		Assert.Equal(spawn, Player);
		Run("wait 6");
		Assert.Equal(spawn, Player);
		Run("click Player Die", "hold RightArrow 0.5");
		Assert.Equal(spawn, Player);
	}

	[Fact]
	public void LosingTheLastLifeEndsInTheLoseScreen()
	{
		New();
		Stage();
		// Three rounds of a 9 second wait then Die take all three lives. After 2.1 seconds more,
		// the life label reads 0.
		for (int i = 0; i < 3; i++) Run("wait 9", "click Player Die");
		Wait(2.1f);
		Assert.Equal("0", Text("Canvas/game/play/life"));
		Assert.False(ManaGer._isplay);
		Assert.False(On("Player/tank"));
		Assert.True(On("Canvas/game/play/lost"));
		Wait(4.5f);
		Assert.True(On("Canvas/game/result") && On("Canvas/game/result/again"));
	}

	[Fact]
	public void BestScoreIsKeptUnlessBeaten()
	{
		var prefs = Path.GetTempFileName();
		// Seeding hightscore at 5000 means a 500 score must leave best at 5000, hide newbest and
		// keep sound12 silent.
		File.WriteAllText(prefs, "hightscore=5000\nsoundmanager=1\n");
		New(prefs);
		Stage();
		Pick("item_life");
		Run("click Canvas LostMenu 0", "wait 6");
		Assert.Equal("500", Text("Canvas/game/result/count"));
		Assert.Equal("5000", Text("Canvas/game/result/best"));
		Assert.False(On("Canvas/game/result/newbest"));
		Assert.Equal(0, Plays("Main Camera/sound12"));
		Assert.Equal(5000, PlayerPrefs.GetInt("hightscore"));
	}

	[Fact]
	public void BombBeforeTheLastEnemyClearsTheFieldWithoutWinning()
	{
		New();
		Stage();
		Wait(3);
		Assert.Equal(3, ManaGer.Instance._emtyinsceen.Count);
		Pick("item_dieall");
		Assert.Empty(ManaGer.Instance._emtyinsceen);
		Assert.Null(Find("emty1(Clone)"));
		// One explode(Clone) is expected for each of the 3 enemies listed before the bomb.
		Assert.Equal(3, Count("explode(Clone)"));
		Wait(3);
		Assert.False(On("Canvas/game/result"));
	}

	[Fact]
	public void FortressIronGuardsTheBaseForAMinute()
	{
		New();
		Stage();
		Pick("item_upmybos");
		Wait(1.3f);
		Assert.True(On("Boss(Clone)/iron") && !On("Boss(Clone)/wall"));
		Assert.True(Find("Canvas/items/upbost/timer").GetComponent<UnityEngine.UI.Image>().enabled);
		// Iron is still up at 1.3 + 58 = 59.3 s and gone by 62.8 s. A second pick at 30 s must
		// restart the timer, so iron still shows at 65 s.
		Wait(58);
		Assert.True(On("Boss(Clone)/iron"));
		Wait(3.5f);
		Assert.False(On("Boss(Clone)/iron"));
		Assert.Equal(1, Count("Boss(Clone)"));
		Pick("item_upmybos");
		Wait(30);
		Pick("item_upmybos");
		Wait(35);
		Assert.True(On("Boss(Clone)/iron"));
	}

	[Fact]
	public void JsonReadsValuesAndAnswersNullToBadText()
	{
		var data = (Dictionary<string, object>)Json.Deserialize("{\"a\":[1,2.5,\"x\",true,null],\"b\":{}}");
		// The integer 1 comes back as the long 1L, while 2.5 comes back as a double.
		Assert.Equal(new List<object> { 1L, 2.5, "x", true, null }, data["a"]);
		Assert.Empty((Dictionary<string, object>)data["b"]);
		// Truncated text, non-JSON text and null input all give null rather than throwing.
		Assert.Null(Json.Deserialize("{\"a\":"));
		Assert.Null(Json.Deserialize("not json"));
		Assert.Null(Json.Deserialize(null));
	}
}
