/*
 * Checks the toolkit's persistence helpers, numeric and vector extensions, string and colour
 * conversions, list helpers and path smoothing, each by calling the helper directly and comparing
 * with hand-worked values. The save tests write under Application.persistentDataPath and into
 * PlayerPrefs, which the Scene base starts fresh for each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SylaLio;
using UnityEngine;
using Xunit;

// Issue 6, jobs 8-9: saves, maths and paths.
public class ToolkitDataTests : Scene
{
	/// <summary>
	/// Vector comparison with a default tolerance of 1e-3; the weighted lerp check passes a looser
	/// .01.
	/// </summary>
	static void Near(Vector3 e, Vector3 a, float tol = 1e-3f) => Assert.True((e - a).magnitude < tol, $"expected {e:F3}, got {a:F3}");

	[Fact]
	public void SaveSystemWritesLoadsAndListsLevels()
	{
		string dir = Path.Combine(Application.persistentDataPath, "saves");
		// Removes any saves folder first so the empty listing holds.
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
		// Listing with no folder gives an empty result.
		Assert.Empty(SaveSystem.getSaves());
		SaveSystem.SaveLevel("{\"a\":1}", "one");
		SaveSystem.SaveLevel("{}", "two");
		// SaveLevel writes name.json inside the saves folder.
		Assert.True(File.Exists(Path.Combine(dir, "one.json")));
		Assert.Equal("{\"a\":1}", SaveSystem.Load("one").TrimEnd());
		// Loading a name that was never saved returns null.
		Assert.Null(SaveSystem.Load("three"));
		// getSaves returns paths, so only the file names are compared, sorted.
		Assert.Equal("one.json two.json", string.Join(" ", SaveSystem.getSaves().Select(Path.GetFileName).OrderBy(f => f)));
	}

	[Fact]
	public void BoolsAreKeptInPlayerPrefs()
	{
		SaveSystem.SetBool("s", true);
		// SaveSystem and save read and write the same stored bools, so values set through one are
		// read back through the other.
		save.SetBool("v", true);
		save.SetBool("v", false);
		SaveSystem.SetBoolArray("sa", new[] { true, false, true });
		save.SetBoolArray("va", new[] { false, true });
		// A key never set reads false.
		Assert.True(save.GetBool("s") && !SaveSystem.GetBool("v") && !SaveSystem.GetBool("none"));
		// Asking for four entries of a three-entry array pads with false.
		Assert.Equal(new[] { true, false, true, false }, save.GetBoolArray("sa", 4));
		Assert.Equal(new[] { false, true }, SaveSystem.GetBoolArray("va", 2));
		// Each array entry is kept as an int under its key plus its index, here true as 1 under
		// sa2.
		Assert.Equal(1, PlayerPrefs.GetInt("sa2"));
	}

	[Serializable]
	public class Data { public int a; public string s; public List<float> l; }

	[Fact]
	public void SaveApiRoundTripsThroughJson()
	{
		SaveAPI.Save(new Data { a = 3, s = "hi", l = new List<float> { 1.5f } }, "data.json");
		// A file that is not JSON, for the failing load below.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "bad.json"), "not json");
		Data back = null;
		Assert.True(SaveAPI.Load("data.json", ref back));
		Assert.Equal((3, "hi", 1.5f), (back.a, back.s, back.l.Single()));
		// Failed loads, for bad content and for a missing file, return false and leave back as it
		// was.
		Assert.False(SaveAPI.Load("bad.json", ref back));
		Assert.False(SaveAPI.Load("missing.json", ref back));
		Assert.Equal(3, back.a);
	}

	[Fact]
	public void MathsRules()
	{
		// 5 counts as in range of 10 and 0 passed in that order; IsBetween excludes both 0 and 10.
		Assert.True(maths.IsInRange(5f, 10f, 0f) && maths.IsInRange(5, 10, 0) && !10f.IsBetween(0, 10) && !0.IsBetween(0, 10));
		Assert.Equal(150f, maths.Map(5f, 0, 10, 100, 200));
		// −5 lies below 0..10, so it clamps to the first output bound, 200.
		Assert.Equal(200f, maths.MapClamped(-5f, 0, 10, 200, 100));
		Assert.Equal(100, 20.RemapClamped(0, 10, 0, 100));
		// loop wraps −1 into 0..3 as 2; loopKeepMax keeps 3 rather than wrapping it to 0.
		Assert.Equal(2, (-1).loop(3));
		Assert.Equal(3f, 3f.loopKeepMax(3));
		Assert.Equal(330f, (-30f).modulo(360));
		// ClampAbs clamps the magnitude into 1..5 and keeps the sign; MinAbs limits −7 to −3.
		Assert.Equal(-5f, (-7f).ClampAbs(1, 5));
		Assert.Equal(-3, (-7).MinAbs(3));
		// Truncation to .01 by step or by digit count, with floor, ceil and round.
		Assert.Equal(1.23f, 1.239f.Truncate(0.01f), 4);
		Assert.Equal(1.23f, 1.239f.Truncate(MathApprox.floor, 2), 4);
		Assert.Equal(1.24f, 1.231f.Truncate(MathApprox.ceil, 2), 4);
		Assert.Equal(1.24f, 1.236f.Truncate(MathApprox.round, 0.01f), 4);
		// Gap gives the argument minus the receiver, 2 − 5.
		Assert.Equal(-3f, 5f.Gap(2f));
		Assert.Equal(270f, utils.FreeRotationTo360(-90));
		// 350° to 10° crosses 0, so the gap is 20°, not 340°.
		Assert.Equal(20f, utils.GetAbsAngleBetween(350, 10), 3);
		Assert.Equal(2, "a,b,c".CountOf(','));
		Assert.Equal((1, 1, 8), (maths.pow(7, 0), 5.Pow(0), 2.Pow(3)));
		// WeightZero gives .625 for .25 and −.25 for −.5 with weight .5.
		Assert.Equal((0.625f, -0.25f), (0.25f.WeightZero(0.5f), (-0.5f).WeightZero(0.5f)));
	}

	[Fact]
	public void FloatLoopsEndOnValuesFarAboveCount()
	{
		// Running on a task with a two-second wait makes a slow loop fail instead of hanging; 1e9
		// leaves remainder 1 by 3, and 9e8 divides evenly, so loopKeepMax keeps 3.
		var looped = Task.Run(() => (1e9f.loop(3f), (-1e9f).loop(3f), 9e8f.loopKeepMax(3f), 1e9f.loopKeepMax(3f)));
		Assert.True(looped.Wait(2000));
		Assert.Equal((1f, 2f, 3f, 1f), looped.Result);
	}

	/// <summary>
	/// Angle 0 points up (0, 1) and angles grow clockwise, so 90 points to (1, 0).
	/// </summary>
	[Theory]
	[InlineData(0, 0, 1)]
	[InlineData(90, 1, 0)]
	[InlineData(180, 0, -1)]
	[InlineData(270, -1, 0)]
	public void AnglesStartUpAndTurnClockwise(float a, float x, float y)
	{
		var v = new Vector2(x, y);
		Near(v, utils.degreeToVector2(a));
		Near(v * 2, a.ToVectorRot(2));
		// For DirectionAxis.y the 2D result lands on x and z.
		Near(new Vector3(x, 0, y), a.ToVectorRot(DirectionAxis.y));
		// Compares angles modulo 360, so 0 and 360 count as equal.
		void Angle(float b) => Assert.True(Mathf.Abs(Mathf.Repeat(b - a + 180, 360) - 180) < 1e-3f, $"{a} != {b}");
		Angle(utils.Vector2ToDegree(v));
		Angle((v * 3).ToAngle());
		// ToAngle ignores the vector's length and, for this Vector3, its y.
		Angle(new Vector3(x, 5, y).ToAngle());
		// For every axis, turning an angle into a vector and back must return the same angle.
		foreach (DirectionAxis axis in Enum.GetValues(typeof(DirectionAxis)))
			Angle(a.ToVectorRot(axis).ToAngle(axis));
	}

	[Fact]
	public void VectorRules()
	{
		Vector3 a = new Vector3(1, 2, 3), b = new Vector3(4, 6, 3);
		// Gap is b − a = (3, 4, 0), of length 5.
		Near(new Vector3(3, 4, 0), a.Gap(b));
		Assert.True(a.Gap(b).GreaterThan(4.9f) && a.Gap(b).LesserThan(5.1f) && !a.Gap(b).GreaterThan(5.1f));
		// Length 5 scaled down to 3 keeps the direction: (1.8, 2.4, 0).
		Near(new Vector3(1.8f, 2.4f, 0), a.Gap(b).ClampMagnitude0X(3));
		// Rotate turns clockwise, matching the angle convention above.
		Near(new Vector2(2, 0), new Vector2(0, 2).Rotate(90));
		// Each axis takes the short way round: 350→10 is +20, 10→350 is −20.
		Near(new Vector3(20, -20, 0), new Vector3(350, 10, 0).EulerGap(new Vector3(10, 350, 0)));
		Near(new Vector3(15, 0, 5), Vector.Remap(new Vector3(0.5f, 0, 0.5f), Vector3.zero, Vector3.one, new Vector3(10, 0, 0), new Vector3(20, 0, 10)));
		Near(new Vector3(3, 0, 4), new Vector2(3, 4).xz());
		// Radii (2, 1) for x and y: 90° gives (2, 0); the extra 90° turns the ellipse so straight
		// up reaches 2, and scale 3 makes it 6.
		Near(new Vector2(0, 2), 0f.ToOvoidVectorRot(new Vector2(2, 1), 90));
		Near(new Vector2(2, 0), 90f.ToOvoidVectorRot(new Vector2(2, 1)));
		Near(new Vector2(0, 6), 0f.ToOvoidVectorRot(new Vector2(2, 1), 3, 90));
		// The weighted result here lies halfway to the origin.
		Near(new Vector3(2, 0, 0), new Vector3(4, 0, 0).InverseDistanceWeight(Vector3.zero, 64, 0.5f));
		// (1, 1, 0) lies on the diagonal from the origin to (2, 2, 0); (1, 0, 0) does not.
		Assert.True(new Vector3(1, 1, 0).IsInLine(Vector3.zero, new Vector3(2, 2, 0), 8));
		Assert.False(new Vector3(1, 0, 0).IsInLine(Vector3.zero, new Vector3(2, 2, 0), 8));
		Assert.True(new Vector3(1, 0, 0).IsInLine(Vector3.zero, new Vector3(10, 0, 0), 2));
		Assert.True(new Vector2(1, 0).IsInLine(Vector2.zero, new Vector2(10, 0), 2));
		// ClampRect scales up, keeping proportions, until both components reach the minimum 2.
		Near(new Vector2(2, 4), new Vector2(1, 2).ClampRect(new Vector2(2, 2), new Vector2(10, 10)));
		Near(new Vector2(4, 2), new Vector2(2, 1).ClampRect(new Vector2(2, 2), new Vector2(10, 10)));
	}

	[Fact]
	public void OtherExtensionsConvert()
	{
		// true gives 1, 0 and '1'; false as an axis gives −1.
		Assert.Equal((1, 0, -1, '1'), (true.To01(), true.To_1_0(), false.ToAxis(), true.ToChar()));
		// Int, char and string inputs; "10" reads false.
		Assert.True(2.ToBool() && !"10".ToBool() && '1'.ToBool() && !'0'.ToBool());
		// The index argument picks the second comma, at 3; a missing char gives 0, or the string's
		// length when the last argument is true.
		Assert.Equal(3, "a,b,c".XIndexOf(',', 1));
		Assert.Equal(0, "abc".XIndexOf(','));
		Assert.Equal(3, "abc".XIndexOf(',', 0, true));
		var c = new Color(1, 0.5f, 0, 0.5f);
		// Channels become two upper-case hex digits each, .5 becoming 80, and alpha is appended
		// only on request.
		Assert.Equal("FF8000", c.hexadecimal());
		Assert.Equal("FF800080", c.hexadecimal(true));
		// Parsing accepts a leading # or none, and unreadable text gives white.
		Assert.Equal("FF800080", ("#" + c.hexadecimal(true)).HexadecimalToColor().hexadecimal(true));
		Assert.Equal("FF800080", c.hexadecimal(true).HexadecimalToColor().hexadecimal(true));
		Assert.Equal(Color.white, "not a colour".HexadecimalToColor());
		var line = Make<LineRenderer>();
		line.SetPositionsList(new List<Vector3> { Vector3.one, Vector3.up, Vector3.right });
		// SetPositionsList sets the count and the points in order.
		Assert.Equal(3, line.positionCount);
		Near(Vector3.right, line.GetPosition(2));
		// Named colours use their name in the rich-text tag; others use # and hex.
		Assert.Equal("<color=red>a</color><color=#FF8000>b</color>", "a".red() + "b".color(c));
		// colorLog puts its argument into the tag as given.
		Assert.Equal("<color=green>a</color><color=blue>b</color><color=#FF0000>c</color><color=x>d</color>", "a".green() + "b".blue() + "c".color(Color.red.hexa()) + "d".colorLog("x"));
	}

	[Fact]
	public void ListsExtensionsPickMeasureAndLerp()
	{
		var used = new List<int>();
		// Three draws from 5..7 with the used list give each number once; a fourth, with none
		// left, returns 0.
		var picked = new[] { 0, 1, 2 }.Select(_ => ListsExtensions.FindRandomInt(used, 5, 8)).OrderBy(i => i);
		Assert.Equal(new[] { 5, 6, 7 }, picked);
		Assert.Equal(0, ListsExtensions.FindRandomInt(used, 5, 8));
		// An empty list gives null.
		Assert.Null(new List<string>().GetRandom());
		Assert.Contains(new[] { "a", "b" }.GetRandom(), "ab");
		// RemoveDup keeps one of each value; Truncate keeps the first two.
		Assert.Equal(new[] { 1, 2 }, new[] { 1, 2, 1, 2 }.RemoveDup().OrderBy(i => i));
		Assert.Equal(2, new List<int> { 1, 1, 2 }.RemoveDup().Count);
		Assert.Equal(new[] { 4, 5 }, new[] { 4, 5, 6 }.Truncate(2));
		var l = new List<Vector3> { Vector3.zero, new Vector3(1, 0, 0), new Vector3(1, 2, 0) };
		// Magnitude is the path length 1 + 2; MaxMagnitude is the longest segment, 2.
		Assert.Equal(3f, l.Magnitude(), 4);
		Assert.Equal(2f, l.ToArray().MaxMagnitude(), 4);
		// Halfway along the 3-unit path is .5 up the second segment.
		Near(new Vector3(1, 0.5f, 0), l.LerpOver(0.5f));
		Near(new Vector3(1, 0.5f, 0), l.ToArray().LerpOver(0.5f));
		Near(new Vector3(0.234f, 0.469f, 0), l.LerpOver(0.9f, true), 0.01f);
		var w = new List<KeyValuePair<Vector3, float>> { new(Vector3.zero, 10), new(new Vector3(3, 0, 0), 40) };
		// 16 matches weights of 1/d²: (10 × 1 + 40 × ¼)/(1 + ¼); on a sample point the result is
		// that point's value.
		Assert.Equal(16f, new Vector3(1, 0, 0).InverseDistanceWeight(w), 3);
		Assert.Equal(11.764f, new Vector3(1, 0, 0).InverseDistanceWeight(w, 2), 2);
		Assert.Equal((40f, 10f), (new Vector3(3, 0, 0).InverseDistanceWeight(w), Vector3.zero.InverseDistanceWeight(w, 2)));
	}

	/// <summary>
	/// Each row gives the smoothed count, an index and its expected point.
	/// </summary>
	[Theory]
	[InlineData(LineSmoothType.SmoothNormalized, 12, 3, 3.5f, 0.25f)]
	[InlineData(LineSmoothType.SmoothNormalizedEqual, 12, 3, 3.75f, 0.25f)]
	[InlineData(LineSmoothType.SmoothRelativeLast, 12, 3, 3.25f, 0.25f)]
	[InlineData(LineSmoothType.Smooth, 22, 1, 1.644f, -0.205f)]
	[InlineData(LineSmoothType.SmoothDirectionnal, 22, 1, 1.973f, -0.164f)]
	[InlineData(LineSmoothType.SmoothAnchored, 22, 1, 1.897f, -0.316f)]
	public void SmoothTypedRoundsTheCorners(LineSmoothType type, int count, int index, float x, float y)
	{
		var p = new List<Vector3> { Vector3.zero, new Vector3(4, 0, 0), new Vector3(4, 2, 0), new Vector3(0, 2, 0) };
		// The same 4 and 1 reappear below as the path's smoothResolution and smoothLength, giving
		// the same point at index 3.
		var s = p.SmoothTyped(type, 4, 1, false, 0);
		Assert.Equal(count, s.Count);
		// The smoothed path keeps the first and last points.
		Near(p[0], s[0]);
		Near(p[3], s[count - 1]);
		Near(new Vector3(x, y, 0), s[index]);
	}

	[Fact]
	public void PathGivesItsPointsSmoothedInWorldAndLocalSpace()
	{
		var t = new GameObject("path").transform;
		t.position = new Vector3(10, 0, 0);
		var path = new sPath { useWorldSpace = false, points = new List<Vector3> { Vector3.zero, new Vector3(4, 0, 0), new Vector3(4, 2, 0), new Vector3(0, 2, 0) } };
		// Before the smoothing settings are set, smoothPoints is the points list itself.
		Assert.Same(path.points, path.smoothPoints);
		path.smoothLength = 1;
		path.smoothResolution = 4;
		path.lineSmoothType = LineSmoothType.SmoothNormalized;
		Near(new Vector3(3.5f, 0.25f, 0), path.smoothPoints[3]);
		// GetWorldSmoothed adds the transform's offset of 10 on x.
		Near(new Vector3(13.5f, 0.25f, 0), path.GetWorldSmoothed(t)[3]);
		Near(new Vector3(14, 2, 0), path.GetWorldPoses(t)[2]);
		// ToWorld converts the stored points in place.
		path.ToWorld(t);
		Near(new Vector3(14, 2, 0), path.points[2]);
		Near(new Vector3(4, 2, 0), path.GetLocalPoses(t)[2]);
		// ToLocal brings them back to the parent's space.
		path.ToLocal(t);
		Near(new Vector3(4, 2, 0), path.points[2]);
		var line = Make<LineRenderer>();
		line.SetPositionsList(path.GetWorldSmoothed(t));
		// The line takes every smoothed world point, 12 with this setting.
		Assert.Equal(12, line.positionCount);
	}
}
