/*
 * Provides MotionScene's tolerant comparisons and At helper, and checks Tween.DoTween timing,
 * callbacks and death, then the Easer curves, types and vector forms. The tween tests record every
 * value passed to the setter frame by frame, so delays, the end value and the completion callback
 * show up as exact lists.
 */
using System.Collections.Generic;
using SylaLio;
using UnityEngine;
using Xunit;

// Shared checks of the motion tests (issue 5).
public abstract class MotionScene : Scene
{
	/// <summary>
	/// Floats agree to three decimal places, vectors within 2e-3 in length, colours within 2e-3
	/// summed over the four channels, rotations within .05°.
	/// </summary>
	protected static void Near(float e, float a) => Assert.Equal(e, a, 3);
	protected static void Near(Vector3 e, Vector3 a) => Assert.True((e - a).magnitude < 2e-3f, $"expected {e}, got {a}");
	protected static void Near(Color e, Color a) => Assert.True(Mathf.Abs(e.r - a.r) + Mathf.Abs(e.g - a.g) + Mathf.Abs(e.b - a.b) + Mathf.Abs(e.a - a.a) < 2e-3f, $"expected {e}, got {a}");
	protected static void Near(Quaternion e, Quaternion a) => Assert.True(Quaternion.Angle(e, a) < .05f, $"expected {e.eulerAngles}, got {a.eulerAngles}");
	/// <summary>
	/// Make&lt;Transform&gt; returns the GameObject's existing transform, so this yields a bare
	/// object at local position p.
	/// </summary>
	protected static Transform At(Vector3 p, Transform parent = null) { var t = Make<Transform>(null, parent); t.localPosition = p; return t; }
}

public class MotionTweenTests : MotionScene
{
	[Fact]
	public void DoTweenRunsFromZeroToOneAfterItsDelayThenCallsBackOnceAndDies()
	{
		var got = new List<float>(); int calls = 0;
		// Setter, one-second time, completion callback and a .5-second delay.
		var tw = Tween.DoTween(got.Add, 1f, () => calls++, .5f);
		// The setter already received 0 on creation.
		Assert.Equal(new[] { 0f }, got);
		Step(4, .25f);
		// The first two frames fall in the delay and repeat 0; the tween then advances .25 per
		// frame.
		Assert.Equal(new[] { 0f, 0f, 0f, .25f, .5f }, got);
		Assert.False(tw.isDead);
		Step(4, .25f);
		// Two more frames reach .75 and 1; the later frames add nothing, the callback ran once and
		// the tween is dead.
		Assert.Equal(new[] { 0f, 0f, 0f, .25f, .5f, .75f, 1f }, got);
		Assert.Equal(1, calls);
		Assert.True(tw.isDead);
	}

	[Fact]
	public void AnUnscaledTweenRunsAndDiesWhileTimeIsStopped()
	{
		var got = new List<float>(); int calls = 0;
		Time.timeScale = 0;
		// The last argument true makes it advance while timeScale is 0.
		var tw = Tween.DoTween(got.Add, 1f, () => calls++, 0, true);
		Step(4, .25f);
		Assert.Equal(new[] { 0f, .25f, .5f, .75f, 1f }, got);
		Assert.Equal(1, calls);
		Assert.True(tw.isDead);
	}

	[Fact]
	public void DiePeacefullyEndsATweenWithoutItsCallbacks()
	{
		var got = new List<float>(); int calls = 0;
		var tw = Tween.DoTween(got.Add, 1f, () => calls++);
		Step(1, .25f);
		// After one value of .25, ending the tween stops further values and skips the completion
		// callback.
		tw.DiePeacefully();
		Step(3, .25f);
		Assert.Equal(new[] { 0f, .25f }, got);
		Assert.Equal(0, calls);
		Assert.True(tw.isDead);
	}

	/// <summary>
	/// Each row gives a curve's In value at .5.
	/// </summary>
	[Theory]
	[InlineData(EaseFunc.Linear, .5f)]
	[InlineData(EaseFunc.Quard, .25f)]
	[InlineData(EaseFunc.Quart, .125f)]
	[InlineData(EaseFunc.EaseSin, .7071f)]
	[InlineData(EaseFunc.EaseCos, .2929f)]
	[InlineData(EaseFunc.Quint, .0625f)]
	[InlineData(EaseFunc.Sinh, .4434f)]
	[InlineData(EaseFunc.Atan, .5903f)]
	[InlineData(EaseFunc.Sqrt, .1340f)]
	[InlineData(EaseFunc.Log, .5850f)]
	public void EachEaseFuncGoesFromZeroToOneThroughItsCurve(EaseFunc f, float half)
	{
		Near(0f, Easer.Ease(0f, EaseType.In, f));
		Near(half, Easer.Ease(.5f, EaseType.In, f));
		Near(1f, Easer.Ease(1f, EaseType.In, f));
	}

	[Fact]
	public void EaseTypesShapeTheCurveAndClampTheirInput()
	{
		Near(.25f, Easer.Ease(.5f, EaseType.In, EaseFunc.Quard));
		Near(.75f, Easer.Ease(.5f, EaseType.Out, EaseFunc.Quard));
		Near(.0625f, Easer.Ease(.25f, EaseType.InOut, EaseFunc.Quart));
		Near(.9375f, Easer.Ease(.75f, EaseType.InOut, EaseFunc.Quart));
		// Input outside 0..1 is clamped, here to 1 and 0.
		Near(1f, Easer.Ease(3f, EaseType.InOut));
		Near(0f, Easer.Ease(-3f, EaseType.InOut));
		// Dome and Cloche start and end at 0, peak at or above 1 and are symmetric about .5.
		foreach (var type in new[] { EaseType.Dome, EaseType.Cloche })
		{
			Near(0f, Easer.Ease(0f, type, EaseFunc.Quard));
			Near(0f, Easer.Ease(1f, type, EaseFunc.Quard));
			Assert.True(Easer.Ease(.5f, type, EaseFunc.Quard) >= 1f);
			Near(Easer.Ease(.2f, type, EaseFunc.Quard), Easer.Ease(.8f, type, EaseFunc.Quard));
		}
		// The extension form and the swapped argument order give the same results.
		Near(.25f, .5f.Ease(EaseType.In, EaseFunc.Quard));
		Near(.75f, Easer.Ease(.5f, EaseFunc.Quard, EaseType.Out));
	}

	[Fact]
	public void EaseBrushRisesHoldsThenFallsAndMapRemaps()
	{
		// EaseBrush rises to .5 at .2, peaks at .5 and falls symmetrically to 0.
		Near(0f, Easer.EaseBrush(0f));
		Near(.5f, Easer.EaseBrush(.2f));
		Near(1f, Easer.EaseBrush(.5f));
		Near(.5f, Easer.EaseBrush(.8f));
		Near(0f, Easer.EaseBrush(1f));
		Near(150f, Easer.Map(5f, 0f, 10f, 100f, 200f));
	}

	[Fact]
	public void VectorFormsEaseEachAxisByItsOwnTypeAndFunc()
	{
		// Each axis uses its own type and function: In Quard .25, Out Quard .75, In Linear .5.
		var v3 = Easer.Ease(.5f, new Vector3EaseType { x = EaseType.In, y = EaseType.Out, z = EaseType.In },
			new Vector3EaseFunc { x = EaseFunc.Quard, y = EaseFunc.Quard, z = EaseFunc.Linear });
		Near(new Vector3(.25f, .75f, .5f), v3);
		Vector2 v2 = Easer.Ease(.5f, new Vector2EaseType { x = EaseType.Out, y = EaseType.In }, new Vector2EaseFunc { x = EaseFunc.Quard, y = EaseFunc.Quart });
		Near(new Vector3(.75f, .125f), v2);
	}
}
