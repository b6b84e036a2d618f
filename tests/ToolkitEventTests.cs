/*
 * Checks the toolkit's event components by wiring each UnityEvent or message name to one shared
 * string log, then comparing the joined log with an expected order after scripted steps and
 * simulated input. Each test adds listeners through Add, drives the scene with Step and Input,
 * then asserts on Log, so the assertions check both the order and the number of calls. The
 * distance tests also clear the target and check that nothing more is logged, not even a Unity log
 * message.
 */
using System.Collections.Generic;
using SylaLio;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// Issue 6, jobs 1-3: lifecycle, input and distance events.
public class ToolkitEventTests : Scene
{
	/// <summary>
	/// Every listener made by Add appends here in call order, so one list records the interleaving
	/// of all the components in a test.
	/// </summary>
	readonly List<string> log = new List<string>();
	/// <summary>
	/// Space-joined view of the log: tags "a" then "b" give "a b", and an empty log gives an empty
	/// string.
	/// </summary>
	string Log => string.Join(" ", log);
	/// <summary>
	/// Each call builds a new closure, so every registration is a separate listener that appends
	/// only its own tag.
	/// </summary>
	UnityAction Add(string s) => () => log.Add(s);

	[Fact]
	public void LifecycleEventsFireAtTheirMoment()
	{
		var go = new GameObject("e");
		// The object starts inactive so that Awake and OnEnable run only at SetActive(true), after
		// all five components and their listeners exist; while the object is inactive,
		// AddComponent does not run Awake, so no "awake" is missed.
		go.SetActive(false);
		// The components are passed as dynamic so one helper can reach each type's onEvent field;
		// the cast to UnityEvent happens at run time and would throw if a field were missing or of
		// another type.
		void On(dynamic c, string s) => ((UnityEvent)c.onEvent).AddListener(Add(s));
		On(go.AddComponent<OnAwakeEvent>(), "awake");
		On(go.AddComponent<OnEnableEvent>(), "enable");
		On(go.AddComponent<OnStartEvent>(), "start");
		On(go.AddComponent<OnDisableEvent>(), "disable");
		On(go.AddComponent<OnDestroyEvent>(), "destroy");
		go.SetActive(true);
		// The step lets Start run; deactivating and then destroying immediately produce disable
		// and destroy in that order.
		Step();
		go.SetActive(false);
		Object.DestroyImmediate(go);
		Assert.Equal("awake enable start disable destroy", Log);
	}

	[Theory]
	[InlineData(true, "update late")]
	[InlineData(false, "update late update late update late")]
	public void UpdateEventsTurnOffAfterOneCallWhenDisable(bool disable, string expected)
	{
		var u = Make<OnUpdateEvent>();
		var l = u.gameObject.AddComponent<OnLateUpdateEvent>();
		// With disable set, each component is expected to stop after its first call, so three
		// steps log one pair; without it, three steps log three pairs.
		u.disable = l.disable = disable;
		u.onEvent.AddListener(Add("update"));
		l.onEvent.AddListener(Add("late"));
		Step(3);
		Assert.Equal(expected, Log);
	}

	[Fact]
	public void EditorActionRemovesItselfAtStart()
	{
		var a = Make<EditorAction>();
		Step();
		Assert.Null(a.GetComponent<EditorAction>());
	}

	[Fact]
	public void EventByButtonCallsDownPressedUpAndUpAtStart()
	{
		// b reads "Fire"; idle has no input name and callUpOnStart off, and the expected log has
		// no events from it.
		var b = Make<EventByButton>();
		b.input = "Fire";
		var idle = Make<EventByButton>();
		idle.callUpOnStart = false;
		foreach (var e in new[] { b, idle })
		{
			e.down.AddListener(Add("down")); e.pressed.AddListener(Add("pressed")); e.up.AddListener(Add("up"));
		}
		Step();
		Input.SetButton("Fire", true);
		Step(2);
		Input.SetButton("Fire", false);
		Step(2);
		// Trace: the first step gives b's start "up"; the first held step gives "down" and
		// "pressed" together, the second held step gives "pressed", and the two released steps
		// give a single "up".
		Assert.Equal("up down pressed pressed up", Log);
	}

	[Fact]
	public void EventOnInputAndOnKeyCallOneEventPerFrame()
	{
		var i = Make<EventOnInput>();
		i.input = "Jump";
		var k = Make<EventOnKey>();
		k.key = KeyCode.Space;
		// This EventOnInput has no input name; the expected log contains no "empty", so an unset
		// input raises nothing.
		Make<EventOnInput>().onDown.AddListener(Add("empty"));
		i.onDown.AddListener(Add("down")); i.whileDown.AddListener(Add("while")); i.onUp.AddListener(Add("up"));
		k.onDown.AddListener(Add("kdown")); k.whileDown.AddListener(Add("kwhile")); k.onUp.AddListener(Add("kup"));
		Input.SetButton("Jump", true); Input.SetKey(KeyCode.Space, true);
		Step(2);
		Input.SetButton("Jump", false); Input.SetKey(KeyCode.Space, false);
		Step(2);
		// Within each step i's event comes before k's, and each component raises one event per
		// step: down on the first held step, while on the second, and up on the first released
		// step only.
		Assert.Equal("down kdown while kwhile up kup", Log);
	}

	[Fact]
	public void ToggleEventOnInputFlipsOnEachPress()
	{
		var t = Make<ToggleEventOnInput>();
		t.input = "Use";
		t.onEnter.AddListener(Add("enter")); t.onExit.AddListener(Add("exit"));
		// The first step logs "exit", so the toggle starts out and reports that state at start.
		Step();
		// Each press is two held steps and one released step, and each press flips the state once:
		// enter, then exit.
		for (int n = 0; n < 2; n++)
		{
			Input.SetButton("Use", true); Step(2);
			Input.SetButton("Use", false); Step();
		}
		// DoExit while already out and the second DoEnter while already in add nothing, so these
		// four calls log only enter then exit, and isIn ends false.
		t.DoExit(); t.DoEnter(); t.DoEnter(); t.DoExit();
		Assert.Equal("exit enter exit enter exit", Log);
		Assert.False(t.isIn);
	}

	/// <summary>
	/// Both cases log the same sequence, except that with ignoreAtInit false the initial out state
	/// also raises one leading exit.
	/// </summary>
	[Theory]
	[InlineData(false, "exit stayOut enter stayIn exit stayOut")]
	[InlineData(true, "stayOut enter stayIn exit stayOut")]
	public void EventByDistanceCallsEnterExitAndStay(bool ignoreAtInit, string expected)
	{
		// A parent scaled by 2: the ranges are in its local space.
		var parent = new GameObject("p").transform;
		parent.localScale = Vector3.one * 2;
		// d sits at world x 2: its local x of 1 is doubled by the parent scale.
		var d = Make<EventByDistance>("d", parent);
		d.transform.localPosition = new Vector3(1, 0, 0);
		d.minRange = 0.2f;
		d.ignoreAtInit = ignoreAtInit;
		d.target = new GameObject("t").transform;
		d.onEnter.AddListener(Add("enter")); d.onExit.AddListener(Add("exit"));
		d.onStayIn.AddListener(Add("stayIn")); d.onStayOut.AddListener(Add("stayOut"));
		d.target.position = new Vector3(2, 0, 0); // on it: under minRange
		Step();
		d.target.position = new Vector3(3.5f, 0, 0); // 0.75 away in local space
		Step(2);
		// 4.5 is 2.5 world units from d, or 1.25 in local space, which takes the target back out
		// of range.
		d.target.position = new Vector3(4.5f, 0, 0);
		Step(2);
		Assert.Equal(expected, Log);
		// With the target cleared, one more step must add nothing to the log, and the log handler
		// added below would also catch any logged message.
		d.target = null;
		Application.logMessageReceivedThreaded += (m, t, type) => log.Add(m);
		Step();
		Assert.Equal(expected, Log);
	}

	/// <summary>
	/// The private, parameterless methods are reached only by the names that SendMessageByDistance
	/// holds, so the test depends on the names In, Out and Stay.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public List<string> got = new List<string>();
		void In() => got.Add("in");
		void Out() => got.Add("out");
		void Stay() => got.Add("stay");
	}

	[Fact]
	public void SendMessageByDistanceSendsTheNamedMethods()
	{
		var s = Make<SendMessageByDistance>();
		s.transform.position = new Vector3(5, 0, 0);
		s.ignoreAtInit = false;
		// onStayOut is empty, and the expected list has no entry for the stay-out steps, so an
		// empty name sends nothing.
		s.onEnter = "In"; s.onExit = "Out"; s.onStayIn = "Stay"; s.onStayOut = "";
		var r = Make<Receiver>();
		s.target = r.transform;
		r.transform.position = new Vector3(9, 0, 0);
		Step(2);
		r.transform.position = new Vector3(5.5f, 0, 0);
		Step(2);
		// Starting 4 units away gives "out"; at 0.5 units away, the two steps give "in" and then
		// "stay".
		Assert.Equal("out in stay", string.Join(" ", r.got));
	}
}
