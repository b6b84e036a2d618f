/*
 * Covers the frame organizer's static FrameEvent slots and timed periods, components called at a
 * chosen FrameFrequency, the Debog hooks and on-screen log views, the developer console switch and
 * the corner math of Debog.Box. The organizer tests take one Step first so the organizer exists,
 * assign delegates to its static fields, and then count the calls over steps of a fixed delta. The
 * log view tests compare the whole text of a Text or TextMesh, newest line first, each line ending
 * in a newline.
 */
using System.Collections.Generic;
using System.Linq;
using SylaLio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 6, jobs 4-5: the frame organizer and the debug tools.
public class ToolkitFrameTests : Scene
{
	/// <summary>
	/// The period counts are floor(1.0461 / period): 1, 2, 5 and 10 for the 1, 0.5, 0.2 and 0.1 s
	/// periods. With a delta of 1/30, 33 frames would end at exactly 1.1 s, on a tenth-second
	/// boundary.
	/// </summary>
	const float Dt = 0.0317f; // 33 frames: 1.046 s, away from every period's edge

	[Fact]
	public void ScriptOrganizerRaisesItsFrameEvents()
	{
		Step(); // the organizer makes itself before the first frame
		Assert.Single(Object.FindObjectsOfType<ScriptOrganizer>());
		// Two cameras are why the expected trace holds the render pair twice in one frame.
		Make<Camera>(); Make<Camera>();
		var log = new List<string>();
		var n = new Dictionary<string, int>();
		// Count keeps a tally per key, starting from 0 through GetValueOrDefault; Trace keeps the
		// order of the calls.
		FrameEvent Count(string k) => () => n[k] = n.GetValueOrDefault(k) + 1;
		FrameEvent Trace(string k) => () => log.Add(k);
		ScriptOrganizer.preUpdate = Trace("pre"); ScriptOrganizer.update = Trace("upd"); ScriptOrganizer.postUpdate = Trace("post");
		ScriptOrganizer.lateUpdate = Trace("late"); ScriptOrganizer.postLateUpdate = Trace("postLate");
		ScriptOrganizer.preRender = Trace("render"); ScriptOrganizer.postRender = Trace("rendered");
		ScriptOrganizer.oncePerSecond = Count("1"); ScriptOrganizer.twicePerSecond = Count("2");
		ScriptOrganizer.fivePerSecond = Count("5"); ScriptOrganizer.tenPerSecond = Count("10");
		ScriptOrganizer.batches = Count("b");
		Time.timeScale = 0; // by unscaled time
		// One step checks the order only: the five update slots once each, then preRender and
		// postRender once per camera.
		Step(1, Dt);
		Assert.Equal("pre upd post late postLate render rendered render rendered", string.Join(" ", log));
		// After 33 steps in all, the periodic slots have run 1, 2, 5 and 10 times, and batches 10
		// times.
		Step(32, Dt);
		Assert.Equal(new[] { 1, 2, 5, 10, 10 }, new[] { "1", "2", "5", "10", "b" }.Select(k => n.GetValueOrDefault(k)));
	}

	[Fact]
	public void SecondScriptOrganizerHandsOnItsBatchFrequency()
	{
		Step();
		var go = new GameObject("second");
		go.SetActive(false);
		// The component is added on an inactive object so that batchFrequency is set before its
		// Awake or OnEnable run.
		var second = go.AddComponent<ScriptOrganizer>();
		second.batchFrequency = FrameFrequency.lateUpdate;
		go.SetActive(true);
		Step();
		// The destroyed duplicate compares equal to null through Unity's overloaded equality,
		// although the reference itself remains.
		Assert.True(second == null);
		int n = 0;
		ScriptOrganizer.batches = () => n++;
		// The batch frequency handed on from the destroyed duplicate is lateUpdate, so batches run
		// once per step: 3 over three steps.
		Step(3);
		Assert.Equal(3, n);
	}

	/// <summary>
	/// Minimal subclass that only counts OnEvent calls.
	/// </summary>
	class Freq : FrequencedBehaviour
	{
		public int n;
		protected override void OnEvent() => n++;
	}

	[Fact]
	public void FrequencedBehaviourGetsOnEventAtItsFrequency()
	{
		Step();
		var f = Make<Freq>();
		f.frameFrequency = FrameFrequency.fivePerSecond;
		Step(33, Dt);
		Assert.Equal(5, f.n);
		// lateUpdate adds one call per step: 5 + 4 = 9.
		f.frameFrequency = FrameFrequency.lateUpdate;
		Step(4);
		Assert.Equal(9, f.n);
		f.enabled = false;
		f.frameFrequency = FrameFrequency.tenPerSecond;
		Step(33, Dt);
		Assert.Equal(9, f.n);
		f.enabled = true;
		// Counting the organizer's own tenPerSecond calls over the same steps, rather than
		// assuming 10, ties the check to the organizer's timing after all the earlier steps.
		int ticks = 0;
		ScriptOrganizer.tenPerSecond += () => ticks++;
		Step(33, Dt);
		Assert.Equal(9 + ticks, f.n);
	}

	[Theory]
	[InlineData(FrameFrequency.oncePerSecond, 1f)]
	[InlineData(FrameFrequency.twicePerSecond, 0.5f)]
	[InlineData(FrameFrequency.fivePerSecond, 0.2f)]
	[InlineData(FrameFrequency.tenPerSecond, 0.1f)]
	[InlineData(FrameFrequency.lateUpdate, 0.02f)]
	public void FrameFrequencyLapseGivesThePeriod(FrameFrequency f, float lapse)
	{
		// At a target rate of 50, lateUpdate's expected lapse is 1 / 50 = 0.02 s; the other
		// frequencies give 1 / calls per second.
		Application.targetFrameRate = 50;
		Assert.Equal(lapse, f.lapse(), 5);
	}

	[Fact]
	public void DebogLogRaisesOnDebugOrOnDebugError()
	{
		var got = new List<string>();
		var logged = new List<string>();
		Application.logMessageReceivedThreaded += (s, t, type) => logged.Add(s);
		Debog.onDebug = s => got.Add("log " + s);
		Debog.onDebugError = s => got.Add("error " + s);
		try
		{
			// Default and Warning go to onDebug or to no hook, while Error and Assert go to
			// onDebugError; the expected lists show Warning reaching neither hook, yet all four
			// still reach Unity's log.
			Debog.Log("a"); Debog.Log("b", LogType.Error); Debog.Log("c", LogType.Assert); Debog.Log("d", LogType.Warning);
		}
		finally { Debog.onDebug = null; Debog.onDebugError = null; }
		Assert.Equal("log a|error b|error c", string.Join("|", got));
		Assert.Equal("abcd", string.Concat(logged));
	}

	[Theory]
	[InlineData(false, false, "e\nc\nb\n")]
	[InlineData(true, false, "e\ne\nd\n")]
	[InlineData(true, true, "e\nd\n")]
	public void DebogerShowsItsLastMessagesNewestFirst(bool logErything, bool errorOnly, string expected)
	{
		var d = Make<Deboger>();
		d.logErything = logErything;
		d.errorOnly = errorOnly;
		d.messageCount = 3;
		Step();
		Debog.Log("a"); Debog.Log("b"); Debog.Log("c");
		// These go only through Unity's log, so they appear only in the cases with logErything.
		Debug.Log("x"); Debug.LogError("d");
		Debog.Log("e", LogType.Error);
		Step();
		// Without logErything, only Debog messages count, giving the newest three: e, c, b. With
		// it, Unity's log feeds the list as well, so the expected text holds e twice and then d.
		// With errorOnly too, only two error lines, e and d, remain.
		Assert.Equal(expected, d.GetComponent<Text>().text);
	}

	[Fact]
	public void DebogerShowsExceptionsWhenErrorOnly()
	{
		var d = Make<Deboger>();
		d.errorOnly = true;
		Step();
		var e = new System.Exception("f");
		Debug.Log("x"); Debug.LogException(e);
		Step();
		// The expected line is the exception's full ToString followed by a newline, not just its
		// message "f".
		Assert.Equal(e + "\n", d.GetComponent<Text>().text);
	}

	[Fact]
	public void DeboggerListsDebogMessagesInTextAndTextMesh()
	{
		var d = Make<Debogger>();
		d.gameObject.AddComponent<Text>();
		d.gameObject.AddComponent<TextMesh>();
		Step();
		// Both text components are updated inside each Debog.Log call, with no step in between.
		Debog.Log("a"); Debog.Log("b");
		Assert.Equal("b\na\n", d.GetComponent<Text>().text);
		Assert.Equal("b\na\n", d.GetComponent<TextMesh>().text);
		// Lowering msgsCount takes effect on the next message: after "c", only two entries are
		// kept and "a" drops out.
		d.msgsCount = 2;
		Debog.Log("c");
		Assert.Equal(("c\nb\n", 2), (d.GetComponent<TextMesh>().text, d.msgs.Count));
	}

	[Fact]
	public void NoDevConsoleSetsTheConsoleAndTheLogger()
	{
		var c = Make<NoDevConsole>();
		c.showConsole = true;
		c.useLoggerInBuild = false;
		Step();
		Assert.True(Debug.developerConsoleVisible);
		Assert.False(Debug.unityLogger.logEnabled);
		// The second step shows that showConsole is read again at a later step, not only at start.
		c.showConsole = false;
		Step();
		Assert.False(Debug.developerConsoleVisible);
	}

	[Fact]
	public void DebogBoxGivesItsEightCornersTurned()
	{
		// The origin and the half-extents share the same numbers only to keep the worked example
		// short.
		Vector3 o = new Vector3(1, 2, 3), h = new Vector3(1, 2, 3);
		Quaternion q = Quaternion.Euler(0, 90, 0);
		var b = new Debog.Box(o, h, q);
		// A corner is the origin plus the rotation applied to the half-extents scaled by a ±1 sign
		// per axis: front is z = −1, top is y = +1 and left is x = −1.
		Vector3 C(float x, float y, float z) => o + q * Vector3.Scale(h, new Vector3(x, y, z));
		var expected = new[] { C(-1, 1, -1), C(1, 1, -1), C(-1, -1, -1), C(1, -1, -1), C(-1, 1, 1), C(1, 1, 1), C(-1, -1, 1), C(1, -1, 1) };
		var corners = new[] { b.frontTopLeft, b.frontTopRight, b.frontBottomLeft, b.frontBottomRight, b.backTopLeft, b.backTopRight, b.backBottomLeft, b.backBottomRight };
		for (int i = 0; i < 8; i++) Assert.True((expected[i] - corners[i]).magnitude < 1e-4f, $"corner {i}: {corners[i]}");
		// Worked example: frontTopLeft signs (−1, 1, −1) scale h to (−1, 2, −3); a 90° turn about
		// y maps (x, y, z) to (z, y, −x), giving (−3, 2, 1), and adding o (1, 2, 3) gives (−2, 4,
		// 4).
		Assert.Equal(new Vector3(-2, 4, 4).ToString(), b.frontTopLeft.ToString());
	}
}
