/*
 * Main places every object before the first frame, then runs two frames so each component has
 * started before the board is first printed. Commands turn into frames only through Press and
 * Wait, which step the engine by the fixed Frame. Print reads the board back from each tile's
 * SpriteRenderer colour and from TileMover.IsUsed. Main fills the characters array with the player
 * first and the enemy second, and Print relies on that order.
 */
using System;
using System.Globalization;
using SylaLio;
using UnityEngine;

// The engine's part of the tile tactics game: builds its scene in code, as a level would hold it, steps
// frames and plays typed commands from standard input until its end.
public static class Program
{
	const int Size = 5;
	const float Frame = 1f / 60f;
	static CharacterHealth[] characters;

	public static void Main()
	{
		new GameObject("Console").AddComponent<NoDevConsole>().useLoggerInBuild = false;

		var manager = new GameObject("TileManager").AddComponent<TileManager>();
		manager.plane = AxisPlane.xz;
		manager.linkSpritePrefab = new GameObject("Link").AddComponent<SpriteRenderer>();
		manager.gravityTransition = AnimationCurve.Linear(0, 0, 1, 1);
		// Places one tile on each integer cell from (0,0,0) to (4,0,4); each tile needs a
		// SpriteRenderer because Print reads its colour.
		for (int x = 0; x < Size; x++)
			for (int z = 0; z < Size; z++)
			{
				var tile = new GameObject("Tile");
				tile.transform.position = new Vector3(x, 0, z);
				tile.AddComponent<SpriteRenderer>();
				tile.AddComponent<TileLink>();
			}

		// Camera.main looks up the MainCamera tag, and the click command depends on it.
		var cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		cam.orthographic = true;
		// Sits above the centre cell (2,2) and is turned 90 degrees about x, so it looks straight
		// down on the board.
		cam.transform.SetPositionAndRotation(new Vector3(2, 10, 2), Quaternion.Euler(90, 0, 0));

		var player = Character<Player>("Player", 1, 1);
		player._charachterMode = new GameObject("Model");
		player._charachterMode.transform.SetParent(player.transform, false);
		player.moves.Add(Move(true, false, Way.up));
		player.moves.Add(Move(true, true, Way.up, Way.up, Way.right));
		player.attack.Add(Move(true, false));
		var enemy = Character<TileMoverPattern>("Enemy", 3, 4);
		enemy.pattern = new[] { Way.down };
		enemy.initiative = 1;
		// With health 1, one TakeDamage of 1 or more clamps it to 0 and destroys it.
		enemy.GetComponent<CharacterHealth>().health = 1;
		enemy.gameObject.AddComponent<TileTarget>();
		new GameObject("TileMoverManager").AddComponent<TileMoverManager>();
		characters = new[] { player.GetComponent<CharacterHealth>(), enemy.GetComponent<CharacterHealth>() };

		// Doubling a float is exact, so t reaches 2*Frame exactly and this runs two steps.
		Wait(2 * Frame);
		Print();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string c = w.Length > 0 ? w[0] : "";
			// Index in Way's order (up 0, right 1, down 2, left 3), or -1 for an unknown name or a
			// word count other than two, which sends a fall command to the error message.
			int way = w.Length == 2 ? Array.IndexOf(new[] { "up", "right", "down", "left" }, w[1]) : -1;
			if (c == "click" && w.Length == 3 && Number(w[1], out float x) && Number(w[2], out float z))
			{
				Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
				Press(b => Input.SetMouseButton(0, b));
			}
			else if (c == "key" && w.Length == 2 && Enum.TryParse(w[1], true, out KeyCode key)) Press(b => Input.SetKey(key, b));
			else if (c == "fall" && way >= 0)
			{
				TileManager.Instance.TryMoveDebug((Way)way);
				// Steps just past one second, about 61 frames of 1/60 s, before the board is
				// printed.
				Wait(1 + Frame);
			}
			else if (c == "wait" && w.Length == 2 && Number(w[1], out float s) && s >= 0) Wait(s);
			else
			{
				Console.WriteLine(c == "click" || c == "key" || c == "fall" || c == "wait"
					? "bad number or name: " + line
					: "unknown command: " + line + " (click X Z, key NAME, fall up|down|left|right, wait SECONDS)");
				// Skips Print, so the board is printed again only after a command that ran.
				continue;
			}
			Print();
		}
	}

	/// <summary>
	/// The position is set before AddComponent&lt;T&gt; because Unity runs Awake inside
	/// AddComponent and TileMover.Awake stores this position as origin.
	/// </summary>
	public static T Character<T>(string name, int x, int z) where T : TileMover
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, 0, z);
		go.AddComponent<CharacterHealth>();
		return go.AddComponent<T>();
	}

	public static ScriptableMove Move(bool rotate, bool mirror, params Way[] path)
	{
		var move = ScriptableObject.CreateInstance<ScriptableMove>();
		move.movements = path;
		move.allowRotation = rotate;
		move.allowMirror = mirror;
		move.move = new Vector3Int(0, 0, 1);
		return move;
	}

	/// <summary>
	/// Invariant culture keeps '.' as the decimal point whatever the system locale, and
	/// NumberStyles.Float also accepts a sign and an exponent such as 1e-1.
	/// </summary>
	static bool Number(string s, out float f) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

	/// <summary>
	/// Input is sampled when each step begins, so one step is needed for the press to be seen and a
	/// second for the release; setting and clearing with no step between would never be seen.
	/// </summary>
	static void Press(Action<bool> set)
	{
		set(true);
		Engine.Step(Frame);
		set(false);
		Engine.Step(Frame);
	}

	/// <summary>
	/// Steps while the elapsed count stays below seconds: 0.5 gives about 30 frames and 0 gives
	/// none.
	/// </summary>
	static void Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += Frame) Engine.Step(Frame);
	}

	// A row a line, far side on top: P player, E enemy, X enemy in reach, + highlighted tile, . free.
	static void Print()
	{
		for (int z = Size - 1; z >= 0; z--)
		{
			var row = new char[Size];
			for (int x = 0; x < Size; x++)
			{
				Tile t = Tile.GetTileAt(new Vector3(x, 0, z), false);
				Color c = t.GetComponent<SpriteRenderer>().color;
				TileMover.IsUsed(t, out TileMover m);
				// The player wins over any colour, another mover shows X only on an exactly red
				// tile, and an empty tile counts as highlighted when its alpha is above 0.2.
				row[x] = m is Player ? 'P' : m ? (c == Color.red ? 'X' : 'E') : c.a > 0.2f ? '+' : '.';
			}
			Console.WriteLine(new string(row));
		}
		Console.WriteLine("Player health " + characters[0].health + ", Enemy health " + characters[1].health);
		Console.WriteLine();
	}
}
