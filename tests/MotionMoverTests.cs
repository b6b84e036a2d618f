/*
 * Checks the transform move, rotate and scale extensions by stepping quarter-second frames and
 * comparing position, rotation or scale with expected eased values. Some calls start after a
 * delay, and later calls on the same transform either chain after or retarget the running one.
 */
using SylaLio;
using UnityEngine;
using Xunit;

public class MotionMoverTests : MotionScene
{
	[Fact]
	public void LMoveToReachesTheTargetOnTheAllowedAxesAfterTheDelay()
	{
		var t = At(new Vector3(0, 5, 0));
		// Only x and z may move; time 1, delay .5.
		t.LMoveTo(new Vector3(4, 9, 8), new Vector3Bool(true, false, true), 1f, .5f);
		// One second in, the move is halfway, giving (2, 5, 4); y stays 5.
		Step(4, .25f);
		Near(new Vector3(2, 5, 4), t.position);
		Step(2, .25f);
		Near(new Vector3(4, 5, 8), t.position);
	}

	[Fact]
	public void LMoveToLocalMovesInTheParentAndASecondMoveFollowsTheFirst()
	{
		var t = At(Vector3.zero, At(new Vector3(10, 0, 0)));
		t.LMoveToLocal(new Vector3(2, 0, 0), .5f);
		// The second move waits .5 seconds and starts from where the first ended, so at .75
		// seconds it is halfway from (2, 0, 0) to (2, 4, 0).
		t.LMoveToLocal(new Vector3(2, 4, 0), .5f, .5f);
		Step(2, .25f);
		Near(new Vector3(2, 0, 0), t.localPosition);
		Step(1, .25f);
		Near(new Vector3(2, 2, 0), t.localPosition);
		Step(1, .25f);
		Near(new Vector3(2, 4, 0), t.localPosition);
	}

	[Fact]
	public void MoveToEasesPoseAndScaleAndANewMoveToRetargets()
	{
		var t = At(Vector3.zero); var s = At(Vector3.zero);
		t.MoveTo(new Vector3(4, 0, 0), Quaternion.Euler(0, 90, 0), 1f);
		s.gameObject.MoveTo(new Vector3(0, 4, 0), Quaternion.identity, new Vector3(3, 3, 3), 1f);
		Step(1, .25f);
		// A quarter through, the eased fraction is .0625: .25/4 on x, 5.625/90 on yaw, and 1 + 2 ×
		// .0625 on scale.
		Near(new Vector3(.25f, 0, 0), t.position); Near(Quaternion.Euler(0, 5.625f, 0), t.rotation);
		Near(new Vector3(1.125f, 1.125f, 1.125f), s.localScale);
		Step(1, .25f);
		// Retargets halfway through; the later checks (2, 0, 4) and 22.5° lie halfway from (2, 0,
		// 0) and 45° to the new goal.
		t.MoveTo(new Vector3(2, 0, 8), Quaternion.identity, 1f);
		Step(2, .25f);
		Near(new Vector3(2, 0, 4), t.position); Near(Quaternion.Euler(0, 22.5f, 0), t.rotation);
		Near(new Vector3(0, 4, 0), s.position); Near(new Vector3(3, 3, 3), s.localScale);
		Step(2, .25f);
		Near(new Vector3(2, 0, 8), t.position); Near(Quaternion.identity, t.rotation);
	}

	[Fact]
	public void MoveToLocalEndsAtTheLocalTargetUnderAParentAwayFromTheOrigin()
	{
		var p = At(new Vector3(10, 0, 0)); p.rotation = Quaternion.Euler(0, 90, 0);
		var a = At(Vector3.zero, p); var b = At(Vector3.zero, p);
		a.MoveToLocal(new Vector3(0, 0, 2), Quaternion.Euler(0, 90, 0), 1f);
		b.gameObject.MoveToLocal(new Vector3(1, 2, 3), Quaternion.identity, new Vector3(2, 2, 2), 1f);
		// The parent is offset and turned, yet both checks are in local space.
		Step(4, .25f);
		Near(new Vector3(0, 0, 2), a.localPosition); Near(Quaternion.Euler(0, 90, 0), a.localRotation);
		Near(new Vector3(1, 2, 3), b.localPosition); Near(new Vector3(2, 2, 2), b.localScale);
	}

	[Fact]
	public void ReRotTurnsTheWorldRotationAndReRotLocalTheLocalOneWithTheirEase()
	{
		var p = At(Vector3.zero); p.rotation = Quaternion.Euler(0, 90, 0);
		var a = Make<MoreBehaviour>("a", p).transform; var b = Make<MoreBehaviour>("b", p).transform;
		a.ReRot(new Vector3(0, 180, 0), 1f, .5f);
		b.ReRotLocal(new Vector3(0, 120, 0), 1f, .5f, EaseType.In, EaseFunc.Linear);
		Step(1, .25f);
		// Still inside the .5-second delay, the world rotation has not changed.
		Near(Quaternion.Euler(0, 90, 0), a.rotation);
		Step(1, .25f);
		// a has turned 11.25°, an eighth of its 90°; b, with linear ease, a quarter of 120°.
		Near(Quaternion.Euler(0, 101.25f, 0), a.rotation); Near(Quaternion.Euler(0, 30, 0), b.localRotation);
		Step(3, .25f);
		Near(Quaternion.Euler(0, 180, 0), a.rotation); Near(Quaternion.Euler(0, 120, 0), b.localRotation);
	}

	[Fact]
	public void ReScaleRunsOnTheCoroutineHandlerAndBumpsComeBackToOne()
	{
		var t = At(Vector3.zero);
		t.ReScale(new Vector3(2, 3, 4), 1f, 0f, EaseType.In, EaseFunc.Linear);
		// The scale tween creates a SingletonCoroutineHandler in the scene.
		Assert.NotNull(Object.FindObjectOfType<SingletonCoroutineHandler>());
		var b = At(Vector3.zero); b.localScale = new Vector3(5, 5, 5);
		b.Bump(new Vector3(2, 2, 2), 1f);
		// Bump sets the scale to one on the call, before any frame.
		Near(Vector3.one, b.localScale);
		var s = At(Vector3.zero); s.localScale = new Vector3(5, 5, 5);
		s.BumpSqueezed(1f, .5f, 1f);
		Step(2, .25f);
		// Half a second in, the linear In rescale is halfway from one to (2, 3, 4).
		Near(new Vector3(1.5f, 2, 2.5f), t.localScale);
		Near(new Vector3(2, 2, 2), b.localScale);
		Near(new Vector3(.5f, 2, .5f), s.localScale);
		Step(2, .25f);
		Near(new Vector3(2, 3, 4), t.localScale);
		// Both bumps end back at scale one.
		Near(Vector3.one, b.localScale); Near(Vector3.one, s.localScale);
	}
}
