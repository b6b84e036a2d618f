/*
 * Checks the oscillating components (sine waves, scales and turns, spinning, circling and looping)
 * by adding them to transforms built with At and reading the pose after half a second of
 * quarter-second frames. Most expected values are a sine of time × t plus a phase taken from the
 * chosen position axis.
 */
using SylaLio;
using UnityEngine;
using Xunit;

public class MotionOscillatorTests : MotionScene
{
	/// <summary>
	/// Adds component T to a new transform at p.
	/// </summary>
	static T On<T>(Vector3 p, Transform parent = null) where T : Component => At(p, parent).gameObject.AddComponent<T>();
	/// <summary>
	/// Maps a sine from −1..1 into 0..1, the form expected from the ranged components.
	/// </summary>
	static float P(float x) => (Mathf.Sin(x) + 1) / 2;

	[Fact]
	public void WavesMoveTheChosenAxesBySinOfTimeAndTheWorldPositionPhase()
	{
		var p = At(new Vector3(2, 0, 0));
		// Local x 1 under a parent at x 2 gives a world x of 3, the phase used here.
		var w = On<SinWave>(new Vector3(1, 5, 0), p); w.t = 2; w.a = 3; w._y = true; w._xPosAffect = true;
		var r = On<SinWaveRanged>(new Vector3(1, 0, 0), p); r.t = 2; r._x = true; r._xPosAffect = true;
		r.vMin = new Vector3(-1, 0, 0); r.vMax = new Vector3(3, 0, 0);
		var d = On<DeltaSinWave>(new Vector3(1, 0, 0), p); d.t = 2; d._z = true; d._xPosAffect = true;
		Step(2, .25f);
		// After .5 seconds with t = 2 the angle is 1, plus the phase 3.
		float s = Mathf.Sin(.5f * 2 + 3);
		Near(new Vector3(1, 5 + 3 * s, 0), w.transform.localPosition);
		Near(new Vector3(2 + 2 * s, 0, 0), r.transform.localPosition);
		// The delta wave moves z by the change since time zero, s − sin(3).
		Near(new Vector3(1, 0, s - Mathf.Sin(3)), d.transform.localPosition);
	}

	[Fact]
	public void WavesOnARootObjectTakeTheirPhaseFromTheirOwnPosition()
	{
		var w = On<SinWave>(new Vector3(1, 5, 0)); w.t = 2; w._y = true; w._xPosAffect = true;
		var r = On<SinWaveRanged>(new Vector3(1, 0, 0)); r.t = 2; r._y = true; r._xPosAffect = true;
		var d = On<DeltaSinWave>(new Vector3(1, 0, 0)); d.t = 2; d._z = true; d._xPosAffect = true;
		Step(2, .25f);
		// With no parent, the phase is the object's own x of 1.
		float s = Mathf.Sin(.5f * 2 + 1);
		Near(new Vector3(1, 5 + s, 0), w.transform.localPosition);
		// The ranged wave's default range gives P(2) = (sin 2 + 1)/2.
		Near(new Vector3(1, P(2), 0), r.transform.localPosition);
		Near(new Vector3(1, 0, s - Mathf.Sin(1)), d.transform.localPosition);
	}

	[Fact]
	public void SinScalesScaleTheChosenAxesOnly()
	{
		var a = On<SinScale>(new Vector3(2, 0, 0)); a.t = 2; a.a = .5f; a._x = true; a._xPosAffect = true;
		var u = On<SinScaleUnequal>(new Vector3(2, 0, 0)); u.t = 2; u.a = new Vector3(.5f, .25f, 1); u._x = u._y = true; u._xPosAffect = true;
		var g = On<SinScaleRanged>(new Vector3(2, 0, 0)); g.t = 2; g.vMin = Vector3.one; g.vMax = new Vector3(3, 3, 3); g._y = true; g._xPosAffect = true;
		var q = On<SinScaleRangedUnequal>(new Vector3(1, 2, 0)); q.t = 2; q.vMax = new Vector3(4, 4, 4); q._x = q._y = true; q._xPosAffect = q._yPosAffect = true;
		Step(2, .25f);
		// Phase 2 from x plus angle 1.
		float s = Mathf.Sin(1 + 2);
		Near(new Vector3(1 + .5f * s, 1, 1), a.transform.localScale);
		Near(new Vector3(1 + .5f * s, 1 + .25f * s, 1), u.transform.localScale);
		// y scales from 1 to 3 by P(3).
		Near(new Vector3(1, 1 + 2 * P(3), 1), g.transform.localScale);
		// x takes its phase from x = 1 and y from y = 2, giving P(2) and P(3) times vMax 4.
		Near(new Vector3(4 * P(2), 4 * P(3), 1), q.transform.localScale);
	}

	[Fact]
	public void TurnsRotateAboutTheChosenAxesInTheirSpace()
	{
		var st = On<SinTurn>(Vector3.zero); st.a = 30; st._y = true;
		var ds = On<DeltaSinTurn>(new Vector3(1, 0, 0)); ds.a = 30; ds._z = true; ds._xPosAffect = true;
		var dt = On<DeltaTurn>(Vector3.zero); dt.transform.rotation = Quaternion.Euler(0, 0, 90); dt.rot = new Vector3(0, 90, 0); dt.space = Space.World;
		Step(2, .25f);
		// Default t gives an angle of .5, and the origin adds no phase.
		Near(Quaternion.Euler(0, 30 * Mathf.Sin(.5f), 0), st.transform.localRotation);
		Near(Quaternion.Euler(0, 0, 30 * (Mathf.Sin(1.5f) - Mathf.Sin(1))), ds.transform.localRotation);
		// After .5 seconds the world-space DeltaTurn has added 45° about world y ahead of its
		// starting rotation.
		Near(Quaternion.Euler(0, 45, 0) * Quaternion.Euler(0, 0, 90), dt.transform.rotation);
	}

	[Fact]
	public void TurnSpinsByItsRpmInItsSpaceAndCircleLoopOrbitsItsParent()
	{
		var p = At(Vector3.zero); p.rotation = Quaternion.Euler(0, 0, 90);
		var self = On<Turn>(Vector3.zero, p); var world = On<Turn>(Vector3.zero, p); world.space = Space.World;
		foreach (var x in new[] { self, world }) { x.direction = new Vector3Bool(false, true, false); x.rpm = new Vector3(0, 30, 0); }
		var c = On<CircleLoop>(new Vector3(1, 0, 0), At(new Vector3(5, 0, 0))); c.speed = 90;
		// 30 rpm is 180° per second, so .5 seconds gives 90° about y; CircleLoop at 90° per second
		// goes 45° around its parent at radius 1, to (5 + √.5, 0, −√.5).
		Step(2, .25f);
		Near(new Vector3(5 + Mathf.Sqrt(.5f), 0, -Mathf.Sqrt(.5f)), c.transform.position);
		Near(Quaternion.Euler(0, 90, 0), self.transform.localRotation);
		Near(Quaternion.Euler(0, 90, 90), world.transform.rotation);
		// max is set after the first frame; one .75-second frame later the Turn stands at 60°.
		var still = On<Turn>(Vector3.zero); Step(1, .25f); still.max = Quaternion.Euler(0, 120, 0);
		Step(1, .75f);
		Near(Quaternion.Euler(0, 60, 0), still.transform.rotation);
	}

	[Fact]
	public void LoopMovesFromMinToMaxAndBackWhenLoopBack()
	{
		var l = On<Loop>(Vector3.zero); var b = On<Loop>(Vector3.zero);
		foreach (var x in new[] { l, b }) { x.max = new Vector3(4, 4, 0); x.time = 2; x.affect = new Vector3Bool(true, false, false); }
		b.loopBack = true;
		// After one second l is halfway to max x 4, while b, with loopBack, has already reached
		// it.
		Step(4, .25f);
		Near(new Vector3(2, 0, 0), l.transform.position); Near(new Vector3(4, 0, 0), b.transform.position);
		// After two seconds l has wrapped to min and b has come back.
		Step(4, .25f);
		Near(Vector3.zero, l.transform.position); Near(Vector3.zero, b.transform.position);
	}
}
