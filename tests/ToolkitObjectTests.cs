/*
 * Checks the singleton helpers, the pool manager, the GameObject, Component and Transform
 * extension methods, and small behaviours that act on activation, after a delay or from Reset.
 * Objects are built with Make, often under a rotated or scaled parent so that world and local
 * values differ, and vectors are compared within 1e-3 through Near. Private Unity messages such as
 * Reset are invoked through reflection. Destroyed objects are checked with == null, which uses
 * Unity's overloaded equality.
 */
using System.Reflection;
using System.Threading.Tasks;
using SylaLio;
using UnityEngine;
using Xunit;

// Issue 6, jobs 6-7: singletons, pools and object helpers.
public class ToolkitObjectTests : Scene
{
	/// <summary>
	/// Compares by distance rather than per component; the 1e-3 margin absorbs float error from the
	/// rotations.
	/// </summary>
	static void Near(Vector3 e, Vector3 a) => Assert.True((e - a).magnitude < 1e-3f, $"expected {e}, got {a}");

	[Fact]
	public void SingletonIsFoundOrMadeAndKeptSingle()
	{
		// With none in the scene, Instance makes one, named after the type and marked
		// dontDestroyOnLoad.
		var made = SingletonCoroutineHandler.Instance;
		Assert.Equal("SingletonCoroutineHandler", made.name);
		Assert.True(made.dontDestroyOnLoad);
		int errors = 0;
		// Counts only Error-type messages, so ordinary logs do not affect the expected count.
		Application.logMessageReceivedThreaded += (s, t, type) => errors += type == LogType.Error ? 1 : 0;
		var second = Make<SingletonCoroutineHandler>("second");
		Step();
		Assert.True(second == null);
		// A second instance is destroyed within one step and reports exactly one error.
		Assert.Equal(1, errors);
		Object.DestroyImmediate(made.gameObject);
		var third = Make<SingletonCoroutineHandler>("third");
		// Once the first object has been destroyed, Instance is expected to return the newly made
		// third component.
		Assert.Same(third, SingletonCoroutineHandler.Instance);
	}

	/// <summary>
	/// The cases: nothing stored gives 0, a stored −3 is raised to 0, and a stored 5 is kept. The
	/// −9 default of GetInt would show through only if nothing had been written.
	/// </summary>
	[Theory]
	[InlineData(null, 0)]
	[InlineData(-3, 0)]
	[InlineData(5, 5)]
	public void SingletonManagerIsMadeAndSetsProgression(int? before, int after)
	{
		if (before.HasValue) PlayerPrefs.SetInt("Progression", before.Value);
		var m = SingletonManager.singleton;
		Assert.Equal("GameManager", m.name);
		Assert.Equal(after, PlayerPrefs.GetInt("Progression", -9));
		// GetSingle adds the component on the manager's own object and returns the same one on the
		// next call.
		var single = SingletonManager.GetSingle<OnUpdateEvent>();
		Assert.Same(m.gameObject, single.gameObject);
		Assert.Same(single, SingletonManager.GetSingle<OnUpdateEvent>());
	}

	[Fact]
	public void SingletonManagerAndMainCameraAreFoundInTheScene()
	{
		// A manager or main camera already in the scene is returned instead of a new one being
		// made.
		var m = Make<SingletonManager>("scene manager");
		Assert.Same(m, SingletonManager.singleton);
		var cam = Make<MainCamera>();
		Assert.Same(cam.GetComponent<Camera>(), MainCamera.camera);
	}

	[Fact]
	public void PoolManagerReusesInactiveInstances()
	{
		var pools = Make<PoolManager>("pools");
		var prefab = new GameObject("shell");
		var a = PoolManager.GetInstance(prefab, new Vector3(1, 0, 0));
		// Instances sit in a group named after the prefab, and that group sits under the pool
		// manager.
		Assert.Same(pools.transform, a.parent.parent);
		Assert.Equal("shell", a.parent.name);
		a.gameObject.SetActive(false);
		// An inactive instance is free: this request reuses a, reactivates it and applies the new
		// pose; Euler(0, 90, 0) turns forward to +x.
		var b = PoolManager.GetInstance(prefab, new Vector3(2, 0, 0), Quaternion.Euler(0, 90, 0));
		Assert.Same(a, b);
		Assert.True(b.gameObject.activeSelf);
		Near(new Vector3(2, 0, 0), b.position);
		Near(Vector3.right, b.forward);
		// a is active again, so no instance is free; a second instance is made in the same group,
		// which now has two children.
		var c = PoolManager.GetInstance(prefab);
		Assert.NotSame(a, c);
		Assert.Equal(2, a.parent.childCount);
		Object.DestroyImmediate(pools.gameObject); // the scene is unloaded
		// With the manager gone, a request still returns an active instance that has a group and a
		// parent above that group.
		var d = PoolManager.GetInstance(prefab);
		Assert.True(d.gameObject.activeInHierarchy && d.parent != null && d.parent.parent != null);
	}

	[Fact]
	public void ObjectHelpersAddEnableAndDuplicate()
	{
		var root = Make<OnUpdateEvent>("root");
		var child = Make<OnUpdateEvent>("child", root.transform);
		child.transform.localPosition = new Vector3(1, 2, 3);
		child.transform.localRotation = Quaternion.Euler(0, 30, 0);
		// From a GameObject, a Transform and a component, the one Rigidbody is returned; only the
		// first call adds it.
		var body = root.gameObject.GetOrAddComponent<Rigidbody>();
		Assert.Same(body, root.transform.GetOrAddComponent<Rigidbody>());
		Assert.Same(body, root.GetOrAddComponent<Rigidbody>());
		// Disables every OnUpdateEvent on the object and its children.
		root.gameObject.EnableRecursive<OnUpdateEvent>(false);
		Assert.False(root.enabled || child.enabled);
		// The copy keeps the same parent and the same local position and rotation.
		var dup = child.transform.Duplicate();
		Assert.NotSame(child.gameObject, dup);
		Assert.Same(root.transform, dup.transform.parent);
		Near(child.transform.localPosition, dup.transform.localPosition);
		Assert.Equal(30f, dup.transform.localEulerAngles.y, 3);
		// Duplicating through the component rather than the Transform also keeps the parent.
		Assert.Same(root.transform, child.Duplicate().transform.parent);
	}

	[Fact]
	public async Task SetActiveAfterSeconds()
	{
		var m = Make<MoreBehaviour>();
		// The returned task deactivates the object only after the delay, so it is still active
		// right after the call.
		var task = m.gameObject.SetActive(false, 0.05f);
		Assert.True(m.gameObject.activeSelf);
		await task;
		Assert.False(m.gameObject.activeSelf);
		m.SetActive(0.05f);
		// 500 ms is well past the 0.05 s delay.
		await Task.Delay(500);
		Assert.True(m.gameObject.activeSelf);
	}

	[Fact]
	public void MoreBehaviourHelpers()
	{
		var parent = new GameObject("p").transform;
		parent.rotation = Quaternion.Euler(0, 90, 0);
		var m = Make<MoreBehaviour>("m", parent);
		// The parent is turned 90° about y and the child rolled 90° about z, so world and local
		// axes differ and each helper's space is tested.
		m.transform.localRotation = Quaternion.Euler(0, 0, 90);
		m.SetUniformScale(2);
		// position sets the world position, not the local one.
		m.position = new Vector3(1, 2, 3);
		Near(Vector3.one * 2, m.transform.localScale);
		Near(new Vector3(1, 2, 3), m.transform.position);
		Near(-m.transform.right, m.left);
		Near(m.transform.localRotation * Vector3.up, m.upLocal);
		Near(m.transform.localRotation * Vector3.right, m.rightLocal);
		// One toggle turns activeSelf from true to false.
		m.ToggleActiveState();
		Assert.False(m.gameObject.activeSelf);
	}

	[Fact]
	public void AwakeToggleDestroyAndDisEnableComponents()
	{
		var element = new GameObject("element");
		element.SetActive(false);
		int awakes = 0;
		element.AddComponent<OnAwakeEvent>().onEvent.AddListener(() => awakes++);
		var holder = new GameObject("holder");
		holder.SetActive(false);
		// Both objects start inactive. On the holder's activation, the element's Awake is expected
		// to run exactly once and the element to end inactive.
		holder.AddComponent<AwakeToggleOnNOffObjects>().elements = new[] { element };
		var a = Make<OnUpdateEvent>();
		var b = a.gameObject.AddComponent<OnLateUpdateEvent>();
		b.enabled = false;
		var dis = holder.AddComponent<DisEnableWithObject>();
		// The Come lists act when the holder activates and the Exit lists when it is destroyed, so
		// a and b swap their enabled states each time.
		dis.DisableOnCome.Add(a); dis.EnableOnCome.Add(b);
		dis.EnableOnExit.Add(a); dis.DisableOnExit.Add(b);
		holder.AddComponent<DestroyAfterSeconds>().delay = 0.5f;
		holder.SetActive(true);
		Assert.Equal(1, awakes);
		Assert.False(element.activeSelf);
		Assert.True(!a.enabled && b.enabled);
		// 0.4 s is short of the 0.5 s delay; a further 0.2 s passes it, destroys the holder and
		// runs its Exit lists.
		Seconds(0.4f);
		Assert.True(holder != null);
		Seconds(0.2f);
		Assert.True(holder == null);
		Assert.True(a.enabled && !b.enabled);
	}

	[Fact]
	public void EditorOnlyIsDestroyedOutsideTheEditor()
	{
		var e = Make<EditorOnly>();
		Step();
		// The whole GameObject is expected to be gone after one step, not only the component.
		Assert.True(e.gameObject == null);
	}

	[Fact]
	public void ResetRigibodyPositionPutsTheBodyBack()
	{
		var r = Make<ResetRigibodyPosition>();
		var body = r.GetComponent<Rigidbody>();
		r.velocity = new Vector3(0, 5, 0);
		r.angularVelocity = Vector3.one;
		// The pose and stored velocities are set before Reset so that Reset visibly moves the
		// object back to the origin with identity rotation.
		r.transform.position = new Vector3(4, 4, 4);
		r.transform.rotation = Quaternion.Euler(0, 45, 0);
		typeof(ResetRigibodyPosition).GetMethod("Reset", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(r, null);
		Near(Vector3.zero, r.transform.position);
		Near(Vector3.forward, r.transform.forward);
		body.velocity = body.angularVelocity = Vector3.zero;
		// After one step, the stored velocities are applied to the body; after the body is zeroed
		// again, a second step leaves it at rest, so they are applied only once.
		Step();
		Near(new Vector3(0, 5, 0), body.velocity);
		Near(Vector3.one, body.angularVelocity);
		body.velocity = Vector3.zero;
		Step();
		Near(Vector3.zero, body.velocity);
		var added = new GameObject("added"); // the editor calls Reset before Awake
		added.SetActive(false);
		added.transform.position = Vector3.one;
		typeof(ResetRigibodyPosition).GetMethod("Reset", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(added.AddComponent<ResetRigibodyPosition>(), null);
		// Reset on a component whose Awake has not run leaves the transform where it was.
		Near(Vector3.one, added.transform.position);
	}

	[Fact]
	public void ReflectMirrorsAcrossAPlane()
	{
		var parent = new GameObject("p").transform;
		var source = Make<MoreBehaviour>("s", parent).transform;
		source.position = new Vector3(3, 1, 0);
		source.rotation = Quaternion.Euler(0, 30, 0);
		source.localScale = new Vector3(2, 3, 4);
		var mirror = new GameObject("m").transform;
		// The plane passes through x = 1 with normal +x: the source at x 3 mirrors to 2·1 − 3 =
		// −1, the x scale flips to −2, forward is reflected, and up, which lies in the plane, is
		// unchanged. The mirror also takes the source's parent.
		mirror.Reflect(source, new Plane(Vector3.right, new Vector3(1, 0, 0)));
		Assert.Same(parent, mirror.parent);
		Near(new Vector3(-1, 1, 0), mirror.position);
		Near(new Vector3(-2, 3, 4), mirror.localScale);
		Near(Vector3.Reflect(source.forward, Vector3.right), mirror.forward);
		Near(source.up, mirror.up);
	}

	[Theory]
	[InlineData(3, true)]
	[InlineData(4, false)]
	[InlineData(31, true)]
	public void LayermaskContainsItsLayers(int layer, bool contains)
	{
		// Bit n marks layer n; 1 << 31 is the sign bit of the int, and layer 31 must still count
		// as contained.
		LayerMask mask = 1 << 3 | 1 << 31;
		Assert.Equal(contains, mask.Contains(layer));
		// The GameObject overload goes through the object's layer.
		Assert.Equal(contains, mask.Contains(new GameObject { layer = layer }));
	}

	[Fact]
	public void TransformExtensionsConvertAndSet()
	{
		var parent = new GameObject("p").transform;
		parent.position = new Vector3(10, 0, 0);
		parent.rotation = Quaternion.Euler(0, 90, 0);
		parent.localScale = Vector3.one * 2;
		var m = Make<MoreBehaviour>("m", parent);
		var t = m.transform;
		// Parent at x 10, turned 90° about y, scale 2: the world point (11, 0, 0) is 1 unit along
		// world +x, which is local +z, halved by the scale to (0, 0, 0.5).
		Near(new Vector3(0, 0, 0.5f), t.ToLocalPoint(new Vector3(11, 0, 0)));
		Near(new Vector3(11, 0, 0), t.ToWorldPoint(new Vector3(0, 0, 0.5f)));
		// Directions ignore position and scale; vectors ignore position but keep scale, so local
		// forward becomes world (2, 0, 0).
		Near(Vector3.forward, t.ToLocalDirection(Vector3.right));
		Near(Vector3.right, t.ToWorldDirection(Vector3.forward));
		Near(new Vector3(0, 0, 0.5f), t.ToLocalVector(Vector3.right));
		Near(new Vector3(2, 0, 0), t.ToWorldVector(Vector3.forward));
		Near(Vector3.right, TransformExtensions.forward(m));
		Near(Vector3.left, TransformExtensions.backward(m));
		Near(Vector3.forward, TransformExtensions.forwardLocal(m));
		// An unparented transform at the origin maps a point to itself.
		Near(new Vector3(0, 0, 0.5f), new GameObject().transform.ToLocalPoint(new Vector3(0, 0, 0.5f)));
		t.localPosition = new Vector3(1, 2, 3);
		t.SetPosition(new Vector3(7, 8, 9), new Vector3Bool(true, false, true));
		// Local (1, 2, 3), scaled by 2 and turned, lies at world (16, 4, −2); the mask replaces
		// only x and z, so y stays at 4.
		Near(new Vector3(7, 4, 9), t.position);
		// The overload with true works in local space: only local y becomes 5, and world x stays
		// at 7.
		t.SetPosition(new Vector3(5, 5, 5), true, new Vector3Bool(false, true, false));
		Assert.Equal(5f, t.localPosition.y, 3);
		Assert.Equal(7f, t.position.x, 3);
		t.SetPosX(1); t.SetPosY(2); t.SetPosZ(3);
		Near(new Vector3(1, 2, 3), t.position);
		t.SetLocalPosX(4); t.SetLocalPosY(5); t.SetLocalPosZ(6);
		Near(new Vector3(4, 5, 6), t.localPosition);
		t.SetScale(3, new Vector3Bool(true, false, false));
		t.SetScale(new Vector3(9, 8, 7), new Vector3Bool(false, false, true));
		t.SetXScale(t.localScale.x * 2);
		// Trace: x becomes 3, z becomes 7, then x doubles to 6, while y keeps its starting 1.
		Near(new Vector3(6, 1, 7), t.localScale);
		Quaternion q = Quaternion.Euler(0, 0, 45);
		// TransformRotation composes the world rotation with q, and InverseTransformRotation
		// undoes it; both are checked by where they send Vector3.up.
		Near(parent.rotation * q * Vector3.up, t.TransformRotation(q) * Vector3.up);
		Near(q * Vector3.up, t.InverseTransformRotation(t.rotation * q) * Vector3.up);
	}

	[Fact]
	public void TransformExtensionsLookResetAndCopy()
	{
		var t = new GameObject("t").transform;
		t.position = new Vector3(0, 5, 0);
		t.LookHorizontal(new Vector3(-1, 9, -1));
		// The direction from (0, 5, 0) to (−1, 9, −1) is flattened to (−1, 0, −1), which is
		// heading 225°, and the height difference leaves no pitch.
		Assert.Equal(225f, t.eulerAngles.y, 3);
		Assert.Equal(0f, t.eulerAngles.x, 3);
		var target = new GameObject("target").transform;
		target.SetPositionAndRotation(new Vector3(1, 2, 3), Quaternion.Euler(0, 60, 0));
		target.localScale = Vector3.one * 3;
		// With true, scale is copied as well as the world pose.
		t.CopyTransform(target, true);
		Near(target.position, t.position);
		Near(target.forward, t.forward);
		Near(Vector3.one * 3, t.localScale);
		t.ResetTransformation();
		Near(Vector3.zero, t.position);
		Near(Vector3.forward, t.forward);
		Near(Vector3.one, t.localScale);
		t.SetScale(4);
		t.ResetScale();
		Near(Vector3.one, t.localScale);
	}
}
