/*
 * Checks followers that chase a target transform or the main camera, stepping time and reading
 * back position and rotation. Follow and FollowAxised share one target, so their paths can be
 * compared frame by frame.
 */
using SylaLio;
using UnityEngine;
using Xunit;

public class MotionFollowerTests : MotionScene
{
	[Fact]
	public void FollowEasesTowardItsTargetSnapsWithinThresholdAndCopiesItWhenEnabled()
	{
		var target = At(new Vector3(10, 10, 0));
		var f = Make<Follow>(); f.followed = target; f.lerpTime = 2; f.threshold = 4;
		var x = Make<FollowAxised>(); x.followed = target; x.lerpTime = 2; x.threshold = 4; x.targetValues = new Vector3Bool(true, false, false);
		// With lerpTime 2 and quarter-second frames, each frame closes half the remaining gap:
		// from the origin to (5, 5, 0), then (7.5, 7.5, 0).
		Step(1, .25f);
		Near(new Vector3(5, 5, 0), f.transform.position); Near(new Vector3(5, 0, 0), x.transform.position);
		Step(1, .25f);
		Near(new Vector3(7.5f, 7.5f, 0), f.transform.position); Near(new Vector3(7.5f, 0, 0), x.transform.position);
		// The gap is now 2.5·√2 ≈ 3.5, under threshold 4, so the follower snaps onto the target.
		Step(1, .25f);
		Near(new Vector3(10, 10, 0), f.transform.position);
		// Re-enabling copies the target's position at once, with no frame stepped.
		f.enabled = false; target.position = new Vector3(0, 0, 7); f.enabled = true;
		Near(new Vector3(0, 0, 7), f.transform.position);
	}

	[Fact]
	public void FollowOnDistanceEasesEachAxisThereAfterATenthOfASecond()
	{
		var target = At(new Vector3(4, 4, 0)); target.rotation = Quaternion.Euler(30, 90, 0);
		var f = Make<FollowOnDistance>(); f.followed = target; f.copyRot = f.yOnly = true;
		f.easeType3 = new Vector3EaseType { x = EaseType.In, y = EaseType.Out, z = EaseType.In };
		f.easeFunc3 = new Vector3EaseFunc { x = EaseFunc.Quard, y = EaseFunc.Quard, z = EaseFunc.Quard };
		// Nothing moves in the first quarter-second frame.
		Step(1, .25f);
		Near(Vector3.zero, f.transform.position);
		Step(1, .25f);
		// Both axes are a quarter through: x under In Quard gives 4 × .0625 = .25, y under Out
		// Quard gives 4 × .4375 = 1.75; with yOnly the copied rotation keeps only the 90° yaw.
		Near(new Vector3(.25f, 1.75f, 0), f.transform.position);
		Near(Quaternion.Euler(0, 90, 0), f.transform.rotation);
		Step(3, .25f);
		Near(new Vector3(4, 4, 0), f.transform.position);
		// A half-unit move of the target leaves the follower where it is for the next two frames.
		target.position = new Vector3(4, 4.5f, 0);
		Step(2, .25f);
		Near(new Vector3(4, 4, 0), f.transform.position);
	}

	[Fact]
	public void FollowOnDistanceFollowsAgainWhenDeactivatedMidFollow()
	{
		var target = At(new Vector3(4, 0, 0));
		var f = Make<FollowOnDistance>(); f.followed = target;
		Step(2, .25f);
		// Toggling the object mid-follow must not stop the next follow from completing.
		f.gameObject.SetActive(false); f.gameObject.SetActive(true);
		Step(8, .25f);
		Near(new Vector3(4, 0, 0), f.transform.position);
	}

	[Fact]
	public void SmoothDampFollowersCatchUpWithTheirTarget()
	{
		var target = At(new Vector3(10, 0, 0));
		var d = Make<FollowSmoothDamp>(); d.followed = target;
		var r = Make<FollowWithRefSpeed>(); r.followed = target;
		Seconds(.25f);
		// Only bounds are checked: after a quarter-second the damped follower lies between 1 and
		// 2.6 on x; after 3.25 seconds it sits on the target and the other within .1 of it.
		Assert.InRange(d.position.x, 1f, 2.6f); Assert.InRange(r.position.x, 1f, 9.5f);
		Seconds(3f);
		Near(target.position, d.position); Assert.InRange(r.position.x, 9.9f, 10.1f);
	}

	[Fact]
	public void InFrontOfCameraAndLookAtCameraFollowTheMainCamera()
	{
		var cam = Make<Camera>(); cam.tag = "MainCamera";
		cam.transform.SetPositionAndRotation(new Vector3(1, 2, 3), Quaternion.Euler(0, 90, 0));
		var f = Make<InFrontOfCamera>(); f.distance = 2;
		var h = At(new Vector3(5, 0, 3)).gameObject.AddComponent<LookAtCamera>(); h.horizontal = true;
		var i = At(new Vector3(5, 6, 3)).gameObject.AddComponent<LookAtCamera>(); i.inversed = true;
		Step(2);
		// The camera faces +x, so two units ahead is (3, 2, 3), and the follower turns to face
		// back toward it.
		Near(new Vector3(3, 2, 3), f.transform.position); Near(Quaternion.Euler(0, 270, 0), f.transform.rotation);
		// The horizontal LookAtCamera points away from the camera along +x; the inversed one
		// points at the camera along (−4, −4, 0) normalised.
		Near(Vector3.right, h.transform.forward);
		Near(new Vector3(-1, -1, 0).normalized, i.transform.forward);
	}

	[Fact]
	public void LookAtHorizontalPlaneTurnsTowardItsTargetThenItsFixTargetPlusCorrection()
	{
		var l = Make<LookAtHorizontalPlane>(); l.target = At(new Vector3(10, 5, 0)); l.correction = new Vector3(0, 15, 0);
		Step(2);
		// Yaw toward (10, 5, 0) is 90°, plus the 15° correction.
		Near(Quaternion.Euler(0, 105, 0), l.transform.rotation);
		// With the target cleared and Y unlocked, the expected pitch −atan(5/10) ≈ −26.6° is the
		// elevation of that same point.
		l.target = null; l.lockY = false;
		Step(2);
		Near(Quaternion.Euler(-Mathf.Atan2(5, 10) * Mathf.Rad2Deg, 105, 0), l.transform.rotation);
	}
}
