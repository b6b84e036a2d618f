using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SylaLio;
using UnityEngine;
using Xunit;

// The tile tactics game (issue 4): a 5 x 5 board on the xz plane seen from above, as the example builds it.
public class GameTests : Scene
{
	/// <summary>
	/// Builds a tile at every whole (x, 0, z) for x and z from 0 to 4, plus an orthographic camera
	/// 10 units above the board's centre (2, 2). The camera must be tagged "MainCamera" because
	/// Click finds it through Camera.main. The gravity curve goes linearly from 0 to 1 over one
	/// second, which is why most falls and walks are checked after Seconds(1.1f).
	/// </summary>
	static TileManager Board()
	{
		var manager = Make<TileManager>();
		manager.plane = AxisPlane.xz;
		manager.linkSpritePrefab = Make<SpriteRenderer>("Link");
		manager.gravityTransition = AnimationCurve.Linear(0, 0, 1, 1);
		for (int x = 0; x < 5; x++)
			for (int z = 0; z < 5; z++)
			{
				var tile = new GameObject();
				tile.transform.position = new Vector3(x, 0, z);
				tile.AddComponent<SpriteRenderer>();
				tile.AddComponent<TileLink>();
			}
		var cam = Make<Camera>();
		cam.tag = "MainCamera";
		cam.orthographic = true;
		cam.transform.SetPositionAndRotation(new Vector3(2, 10, 2), Quaternion.Euler(90, 0, 0));
		return manager;
	}

	static Tile At(int x, int z) => Tile.GetTileAt(new Vector3(x, 0, z), false);
	static Color ColorOf(int x, int z) => At(x, z).GetComponent<SpriteRenderer>().color;
	/// <summary>
	/// Resting tiles read (0, 0, 0, 0.1), so 0.2 separates them from any highlight colour.
	/// </summary>
	static bool Lit(int x, int z) => ColorOf(x, z).a > 0.2f;
	static void Is(Color want, Color got) => Assert.True(want == got, $"want {want}, got {got}");
	static void Near(Vector3 want, Vector3 got) => Assert.True(Vector3.Distance(want, got) < 0.001f, $"want {want}, got {got}");

	/// <summary>
	/// The object is named after the mover type, for example "Player" or "TileMoverPattern".
	/// </summary>
	static T Mover<T>(int x, int z) where T : TileMover => Program.Character<T>(typeof(T).Name, x, z);
	static ScriptableMove Move(bool rotate, bool mirror, params Way[] path) => Program.Move(rotate, mirror, path);

	// A player whose attack reaches its four neighbours.
	static Player NewPlayer(int x, int z, params ScriptableMove[] moves)
	{
		var p = Mover<Player>(x, z);
		// Gives the player a "Model" child object, set on its _charachterMode field.
		p._charachterMode = Make<Transform>("Model", p.transform).gameObject;
		p.moves.AddRange(moves);
		p.attack.Add(Move(true, false));
		return p;
	}

	static TileMoverPattern Enemy(int x, int z)
	{
		// Its pattern holds a single way. TileTarget adds it to TileTarget.targets, which Job3
		// expects to be empty after the kill.
		var e = Mover<TileMoverPattern>(x, z);
		e.pattern = new[] { Way.up };
		e.gameObject.AddComponent<TileTarget>();
		return e;
	}

	/// <summary>
	/// The button or key is down for one frame and up on the next, so the game sees one press
	/// followed by one release.
	/// </summary>
	static void Press(Action<bool> set) { set(true); Step(); set(false); Step(); }
	static void Click(int x, int z)
	{
		// WorldToScreenPoint uses the orthographic size of 5: a point's offset from the camera,
		// divided by 5, gives its share of the half-screen, so the tile maps to a fixed pixel that
		// the game reads back from the mouse.
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
		Press(b => Input.SetMouseButton(0, b));
	}

	[Fact]
	public void Job1_BoardKnowsNeighboursHighlightsAndFadesLinks()
	{
		Board();
		Step(2);
		// Way.up points toward +z and Way.right toward +x, so from (2, 2) the neighbours are (2,
		// 3) and (3, 2).
		Assert.True(At(2, 2).TryGetTileDir(Way.up.Angle(), out Tile up) && up == At(2, 3));
		Assert.True(At(2, 2).TryGetTileDir(Way.right.Angle(), out Tile right) && right == At(3, 2));
		Assert.False(At(0, 0).TryGetTileDir(Way.left.Angle(), out _));
		// The height is ignored and each coordinate rounds to the nearest tile: 2.3 gives 2 and
		// 1.8 gives 2.
		Assert.Same(At(2, 2), Tile.GetTileAt(new Vector3(2.3f, 5, 1.8f)));
		Is(new Color(0, 0, 0, 0.1f), ColorOf(2, 2));
		int raised = 0;
		At(2, 2).OnHighlight.AddListener(b => raised++);
		At(2, 2).Highlight(true, true);
		Is(Color.red, ColorOf(2, 2));
		At(2, 2).Highlight(true);
		Is(new Color(0, 0.5f, 1), ColorOf(2, 2));
		// Both Highlight calls raise OnHighlight, once each.
		Assert.Equal(2, raised);

		// Each tile's first child link sits halfway to its up neighbour and its second child
		// halfway to its right neighbour, so corner tile (4, 4) has no links.
		Near(new Vector3(2, 0, 2.5f), At(2, 2).transform.GetChild(0).position);
		Near(new Vector3(2.5f, 0, 2), At(2, 2).transform.GetChild(1).position);
		Assert.Equal(0, At(4, 4).transform.childCount);
		var below = At(2, 1).transform.GetChild(0).GetComponent<SpriteRenderer>();
		var left = At(1, 2).transform.GetChild(1).GetComponent<SpriteRenderer>();
		Seconds(0.2f);
		Is(Color.green, below.color);
		Is(Color.green, left.color);
		// A mover on (1, 2) turns that tile's link back to white when (2, 2) is highlighted, while
		// the link from (2, 1) stays green.
		Mover<TileMover>(1, 2);
		At(2, 2).Highlight(true);
		Seconds(0.2f);
		Is(Color.white, left.color);
		Is(Color.green, below.color);
	}

	[Fact]
	public void Job2_ClickOnAReachedTileWalksTheMovesPath()
	{
		Board();
		var p = NewPlayer(1, 1, Move(false, false, Way.up), Move(false, false, Way.up, Way.up, Way.right));
		p.scaleCurve = AnimationCurve.Linear(0, 0.1f, 1, 0.1f);
		int acts = 0;
		OnPlayerAction count = (player, tile) => acts++;
		Player.onPlayerAct += count;
		Step(2);
		// From (1, 1), up reaches (1, 2) and up, up, right reaches (2, 3). (2, 2) lies on the
		// second path but is not an end point, so it stays unlit.
		Assert.True(Lit(1, 2) && Lit(2, 3));
		Assert.False(Lit(2, 2));
		// (3, 3) is not reached, so the click neither moves the player nor raises onPlayerAct.
		Click(3, 3);
		Step();
		Assert.Same(At(1, 1), p.onto);
		Assert.Equal(0, acts);

		Click(2, 3);
		Player.onPlayerAct -= count;
		Assert.Same(At(2, 3), p.onto);
		Assert.Equal(1, acts);
		Seconds(0.4f);
		Assert.Equal(1f, p.transform.position.x, 3); // up twice first, then right
		Assert.InRange(p.transform.position.z, 2f, 2.7f);
		// With the scale curve fixed at 0.1, the moving player is expected at (0.9, 1.2, 0.9):
		// squashed in x and z, stretched in y.
		Near(new Vector3(0.9f, 1.2f, 0.9f), p.transform.localScale);
		Seconds(0.7f);
		Near(new Vector3(2, 0, 3), p.transform.position);

		p.TryMoveDebug(Way.right);
		Seconds(0.5f);
		Assert.Equal(3f, p.transform.position.z, 3); // straight on, not the last walk's path
		Seconds(0.6f);
		Near(new Vector3(3, 0, 3), p.transform.position);
		Assert.Same(At(3, 3), p.onto);
	}

	[Fact]
	public void Job3_ClickOnAnEnemyInReachAttacksAndKillsIt()
	{
		Board();
		// The walk ends on (2, 3), next to the enemy at (2, 4). The attack move then reaches the
		// enemy and marks its tile red.
		var p = NewPlayer(1, 1, Move(false, false, Way.up, Way.up, Way.right));
		p._characterDamage = 3;
		var e = Enemy(2, 4);
		var health = e.GetComponent<CharacterHealth>();
		Step(2);
		Assert.False(Lit(2, 4));
		Click(2, 3);
		Seconds(1.1f);
		Is(Color.red, ColorOf(2, 4));

		Click(2, 4);
		Seconds(0.5f);
		Assert.Equal(2f, p.transform.position.x, 3); // straight on, not the walk's path again
		Seconds(0.6f);
		Near(new Vector3(2, 0, 4), p.transform.position);
		// The damage lands after the lunge: health is still 3 at 1.1 s and 0 one second later. The
		// enemy object is then destroyed and removed from both static lists.
		Assert.Equal(3, health.health);
		Seconds(1f);
		Assert.Equal(0, health.health);
		Assert.True(e == null);
		Assert.DoesNotContain(e, TileMover.movers);
		Assert.Empty(TileTarget.targets);
	}

	[Fact]
	public void Job3_AttackAllCheckSwitchesToTheSpecialAttacks()
	{
		Board();
		var p = NewPlayer(2, 2);
		var diagonal = Move(false, false);
		// A special attack one tile diagonally, from (2, 2) to (3, 3).
		diagonal.move = new Vector3Int(1, 0, 1);
		p.sAttack.Add(diagonal);
		Enemy(2, 3);
		Enemy(3, 3);
		Step(2);
		Assert.True(ColorOf(2, 3) == Color.red && ColorOf(3, 3) != Color.red);
		// With PA at 2, each AttackAllCheck call switches between the normal and the special
		// attacks. With PA at 1, the special attacks turn off.
		p.PA = 2;
		p.AttackAllCheck();
		Step();
		Assert.True(ColorOf(2, 3) != Color.red && ColorOf(3, 3) == Color.red);
		p.AttackAllCheck();
		Step();
		Assert.True(ColorOf(2, 3) == Color.red && ColorOf(3, 3) != Color.red);
		p.PA = 1;
		p.AttackAllCheck();
		Assert.False(p._specialAttack);
	}

	[Fact]
	public void Job4_EnemyStepsTowardThePlayerThenLunges()
	{
		Board();
		var health = NewPlayer(2, 0).GetComponent<CharacterHealth>();
		var e = Enemy(2, 2);
		e._characterDamage = 2;
		e.scaleCurve = AnimationCurve.Linear(0, 0.1f, 1, 0.1f);
		Step();
		// The player is at (2, 0), so the enemy's first Act steps down from (2, 2) to (2, 1).
		e.Act();
		Assert.Same(At(2, 1), e.onto);
		Seconds(0.5f);
		Assert.InRange(e.transform.position.z, 1.4f, 1.6f);
		Near(new Vector3(0.9f, 1.2f, 0.9f), e.transform.localScale);
		Seconds(0.6f);
		Near(new Vector3(2, 0, 1), e.transform.position);
		Assert.False(e.isMoving);

		// Now next to the player, the enemy lunges. Damage 2 takes health from 3 to 1 between 0.9
		// s and 1.1 s, and the enemy then returns to (2, 1).
		e.Act();
		Seconds(0.9f);
		Assert.Equal(3, health.health);
		Assert.NotEqual(new Vector3(2, 0, 1), e.transform.position);
		Seconds(0.2f);
		Assert.Equal(1, health.health);
		Assert.True(e.isMoving);
		Seconds(0.6f);
		Assert.False(e.isMoving);
		Near(new Vector3(2, 0, 1), e.transform.position);
		Assert.Same(At(2, 1), e.onto);
	}

	[Fact]
	public void Job5_TurnsPassWhenActionsAreSpentOrOnSpace()
	{
		Board();
		var p = NewPlayer(0, 1, Move(true, false, Way.up));
		p.PA = 2;
		var e = Enemy(4, 2);
		e.initiative = 1;
		var turns = Make<TileMoverManager>();
		var follow = Make<FollowCurrentMover>();
		follow.transform.position = new Vector3(4, 0, 4);
		Step(2);
		Assert.Same(p, turns.current);
		Assert.Equal(2, p.iPA);
		// The follower starts at (4, 0, 4) and is expected partway toward the current player at
		// (0, 0, 1).
		Assert.InRange(follow.transform.position.x, 0.1f, 3.9f);
		Assert.InRange(follow.transform.position.z, 1.1f, 3.9f);

		Click(1, 1);
		Click(2, 1); // ignored while it moves
		Assert.Same(At(1, 1), p.onto);
		Seconds(1.1f);
		Assert.Same(p, turns.current);
		// The second click spends the last of the 2 actions, so the turn goes to the enemy, which
		// steps from (4, 2) to (3, 2). On the player's next turn iPA is back to 2.
		Click(1, 0);
		Seconds(1.1f);
		Assert.Same(e, turns.current);
		Assert.Same(At(3, 2), e.onto);
		Seconds(1.1f);
		Assert.Same(p, turns.current);
		Assert.Equal(2, p.iPA);

		Press(b => Input.SetKey(KeyCode.Space, b));
		Assert.Same(e, turns.current);
		Assert.Same(At(1, 0), p.onto);
	}

	[Fact]
	public void Job6_ActWithPlayerActsOnEachPlayerAction()
	{
		Board();
		NewPlayer(0, 0, Move(true, false, Way.up));
		var e = Enemy(0, 4);
		var act = e.gameObject.AddComponent<ActWithPlayer>();
		Step(2);
		// With ActWithPlayer, the enemy acts on the player's action and steps to (0, 3)
		// immediately. Once ActWithPlayer is disabled, it stays put.
		Click(1, 0);
		Assert.Same(At(0, 3), e.onto);
		Seconds(1.1f);
		act.enabled = false;
		Click(2, 0);
		Seconds(1.1f);
		Assert.Same(At(0, 3), e.onto);
	}

	[Fact]
	public void Job7_ClickOnAPickableTakesIt()
	{
		var board = Board();
		var p = NewPlayer(1, 1, Move(true, false, Way.up));
		p.pickOffset = Vector3.up;
		var item = new GameObject("Item");
		item.transform.position = new Vector3(1, 0, 2);
		item.AddComponent<TilePickable>().localOffset = new Vector3(0, 0.5f, 0);
		Step(2);
		Assert.False(Lit(1, 2));
		Click(1, 2);
		Assert.Same(p.transform, item.transform.parent);
		// The expected position is the player at (1, 0, 1), plus pickOffset (0, 1, 0), plus the
		// item's localOffset (0, 0.5, 0).
		Near(new Vector3(1, 1.5f, 1), item.transform.position);
		Step();
		Assert.True(Lit(1, 2)); // its tile is free again

		// The whole board falls left, and the item, now a child of the player, goes along with it.
		board.TryMoveDebug(Way.left);
		Seconds(1.1f);
		Near(new Vector3(0, 1.5f, 1), item.transform.position);
	}

	[Fact]
	public void Job8_FallSlidesAMoverAlongTheGravityCurveThenSetsItsTile()
	{
		var board = Board();
		// The fall takes 0.5 s. At 0.25 s the mover is about halfway from z 1 to z 4, and onto
		// changes to the new tile only after the slide has ended.
		board.gravityTransition = AnimationCurve.Linear(0, 0, 0.5f, 1);
		var m = Mover<TileMover>(3, 1);
		Step();
		board.TryMoveDebug(Way.up);
		Seconds(0.25f);
		Assert.InRange(m.transform.position.z, 2.2f, 2.8f);
		Seconds(0.35f);
		Near(new Vector3(3, 0, 4), m.transform.position);
		Assert.Same(At(3, 1), m.onto);
		Seconds(0.5f);
		Assert.Same(At(3, 4), m.onto);
	}

	[Fact]
	public void Job9_RandomColorGivesARandomSaturatedColour()
	{
		Color a = Make<RandomColor>().GetComponent<SpriteRenderer>().color, b = Make<RandomColor>().GetComponent<SpriteRenderer>().color;
		foreach (var c in new[] { a, b })
		{
			// Saturated colours have a maximum channel of 0.9 and a minimum channel of 0.09, which
			// is 0.9 times (1 - 0.9).
			Assert.Equal(0.9f, Mathf.Max(c.r, c.g, c.b), 3);
			Assert.Equal(0.09f, Mathf.Min(c.r, c.g, c.b), 3);
		}
		Assert.NotEqual(a, b);
	}

	[Fact]
	public void Example_PlaysTypedCommands()
	{
		TextReader stdin = Console.In;
		TextWriter stdout = Console.Out;
		var output = new StringWriter();
		Console.SetIn(new StringReader("click 2 3\nwait 2\nfall left\njump\nwait soon\n"));
		Console.SetOut(output);
		// The console streams are restored in finally, so later tests write to the real streams
		// even if Main throws.
		try { Program.Main(); }
		finally { Console.SetIn(stdin); Console.SetOut(stdout); }

		string text = output.ToString().Replace("\r", "");
		// Each printed board is followed by a blank line. '+' is replaced with '.' so that only
		// the P mark's place is compared.
		string[] boards = text.Split("\n\n");
		Assert.Equal(".P...", boards[0].Split('\n')[3].Replace('+', '.'));
		Assert.Equal("..P..", boards[1].Split('\n')[1].Replace('+', '.'));
		Assert.Equal('P', boards[3].Split('\n')[1][0]);
		Assert.Contains("Player health 3", boards[3]);
		Assert.Contains("unknown command: jump", text);
		Assert.Contains("bad number or name: wait soon", text);
	}

	[Fact]
	public void Rules_UsedTilesCanBePassedButNotEntered()
	{
		Board();
		var p = NewPlayer(2, 0, Move(false, false, Way.up, Way.up), Move(false, false, Way.right));
		// (2, 1) is occupied but can be passed, so up, up still reaches (2, 2). The occupied (3,
		// 0) is neither lit nor returned by GetTileAt, and moving right onto it leaves the player
		// where it was.
		Mover<TileMover>(2, 1);
		Mover<TileMover>(3, 0);
		Step(2);
		Assert.True(Lit(2, 2));
		Assert.False(Lit(3, 0));
		Assert.Null(Tile.GetTileAt(new Vector3(3, 0, 0)));
		p.TryMoveDebug(Way.right);
		Seconds(1.1f);
		Assert.Same(At(2, 0), p.onto);
		Near(new Vector3(2, 0, 0), p.transform.position);
	}

	[Theory]
	[InlineData(false, false, "3,4")]
	[InlineData(false, true, "3,4 1,4")]
	[InlineData(true, false, "3,4 4,1 1,0 0,3")]
	[InlineData(true, true, "3,4 4,1 1,0 0,3 1,4 4,3 3,0 0,1")]
	public void Rules_MovesTurnAQuarterAtATimeAndMirror(bool rotate, bool mirror, string reached)
	{
		Board();
		// From (2, 2), up, up, right ends on (3, 4). Each quarter turn moves it to (4, 1), then
		// (1, 0), then (0, 3). Mirroring swaps right for left, giving (1, 4).
		NewPlayer(2, 2, Move(rotate, mirror, Way.up, Way.up, Way.right));
		Step(2);
		var lit = Tile.tiles.Where(t => t.GetComponent<SpriteRenderer>().color.a > 0.2f).Select(t => $"{t.position.x},{t.position.z}");
		Assert.Equal(reached.Split(' ').OrderBy(s => s), lit.OrderBy(s => s));
	}

	[Fact]
	public void Rules_TurnsFollowInitiativeThenSubInitiative()
	{
		Func<string, int, int, TileMover> plain = (name, initiative, sub) =>
		{
			var m = Make<TileMover>(name);
			m.initiative = initiative;
			m.subInitiaive = sub;
			return m;
		};
		plain("a", 2, 0);
		plain("b", 1, 1);
		plain("c", 1, 0);
		// This mover never appears in the recorded order.
		plain("excluded", 0, 0).excludeFromTurnBasedControl = true;
		var turns = Make<TileMoverManager>();
		var order = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			Step();
			order.Add(turns.current.name);
		}
		Assert.Equal(new[] { "b", "a", "c", "b" }, order); // c acted and passed in the first frame
	}

	[Fact]
	public void Rules_AKilledPlayerIsGoneAndTheEnemyThenPasses()
	{
		Board();
		var p = NewPlayer(2, 0);
		var health = p.GetComponent<CharacterHealth>();
		// Each lunge takes 1 health: the first leaves 1, and the second removes the player. With
		// no player left, a third Act does not move the enemy.
		health.health = 2;
		var e = Enemy(2, 1);
		Step();
		e.Act();
		Seconds(1.6f);
		Assert.Equal(1, health.health);
		e.Act();
		Seconds(1.6f);
		Assert.True(p == null);
		Assert.Empty(Player.players);
		Assert.DoesNotContain(p, TileMover.movers);
		e.Act();
		Assert.False(e.isMoving);
		Assert.Same(At(2, 1), e.onto);
	}

	[Fact]
	public void Rules_ABlockedEnemyStepsTheNextWayClockwise()
	{
		Board();
		NewPlayer(2, 4);
		Mover<TileMover>(2, 3);
		var e = Enemy(2, 2);
		Step();
		// Up toward the player is blocked at (2, 3), so the enemy steps right to (3, 2) instead.
		e.Act();
		Assert.Same(At(3, 2), e.onto);
	}

	[Fact]
	public void Rules_AnInactiveTileIsFoundOnlyWhenAskedAndEnteredOnlyWhenTheBoardUsesThem()
	{
		var board = Board();
		Step(2);
		var up = At(2, 3);
		up.gameObject.SetActive(false);
		Assert.Null(Tile.GetTileAt(new Vector3(2, 0, 3), false));
		Assert.Null(Tile.GetTileAt(new Vector3(2, 0, 3), out TileMover _, false));
		// Only the three-argument lookup returns the disabled tile. TryGetTileDir finds it once
		// useDisabledTileObjects is set.
		Assert.Same(up, Tile.GetTileAt(new Vector3(2, 0, 3), false, false));
		Assert.False(At(2, 2).TryGetTileDir(Way.up.Angle(), out _));
		Assert.False(At(2, 2).TryGetTileDir(Way.up.Angle(), out _, out TileMover _));
		board.useDisabledTileObjects = true;
		Assert.True(At(2, 2).TryGetTileDir(Way.up.Angle(), out Tile t) && t == up);
		Assert.True(At(2, 2).TryGetTileDir(Way.up.Angle(), out _, out TileMover _));
	}

	[Fact]
	public void Rules_AnEnemyWithAnEmptyPatternStillSteps()
	{
		Board();
		NewPlayer(2, 0);
		var e = Enemy(2, 3);
		// Even with an empty pattern, the enemy steps toward the player at (2, 0), from (2, 3) to
		// (2, 2).
		e.pattern = new Way[0];
		Step();
		e.Act();
		Assert.Same(At(2, 2), e.onto);
	}

	[Fact]
	public void Rules_AColumnFallsWithoutOverlappingOrPassing()
	{
		var board = Board();
		var top = Mover<TileMover>(2, 4);
		var middle = Mover<TileMover>(2, 3);
		var bottom = Mover<TileMover>(2, 1);
		Step();
		board.TryMoveDebug(Way.down);
		Seconds(1.1f);
		// The three movers land on z 0, 1 and 2 in their original order, none passing another.
		Assert.Equal(new[] { At(2, 0), At(2, 1), At(2, 2) }, new[] { bottom.onto, middle.onto, top.onto });
		Near(new Vector3(2, 0, 2), top.transform.position);
	}
}
