/*
 * Tests the aim-and-bounce toys, the jumpers, scene loading, the Fantasy RPG panels, the UI
 * helpers and the rendering drivers. The aim tests set an orthographic main camera at z −10, 2D
 * walls on layer 8 and a mouse position placed from a world point, then read LineRenderer points
 * and the mover's position after fixed-length steps. The UI tests reach private serialized fields
 * through Set. The render tests build materials from named shaders and read back the floats and
 * textures the components write.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BrataVex.FantasyRPG;
using SylaLio;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Issue 7: the bouncing aim lines, the jumpers and scene loading, aimed with the mouse and keys against 2D walls.
public class ToysAimTests : Scene
{
	/// <summary>
	/// Mouse converts through Camera.main, which finds only a camera tagged MainCamera; at z −10
	/// the camera looks at the z = 0 plane where the walls lie.
	/// </summary>
	static void Cam()
	{
		var cam = Make<Camera>("Main Camera");
		cam.orthographic = true;
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
	}

	static void Mouse(float x, float y) => Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));

	/// <summary>
	/// Layer 8 matches the 1 &lt;&lt; 8 masks the tests give the components; w and h are the full
	/// size, so Wall(3, 0, 1, 10) has its left face at x 2.5.
	/// </summary>
	static void Wall(float x, float y, float w, float h)
	{
		var box = Make<BoxCollider2D>("Wall");
		box.gameObject.layer = 8;
		box.transform.position = new Vector3(x, y, 0);
		box.size = new Vector2(w, h);
	}

	internal static void Near(Vector3 expected, Vector3 actual, float tol = 1e-3f)
		=> Assert.True(Vector3.Distance(expected, actual) < tol, $"expected {expected}, got {actual}");

	/// <summary>
	/// Checks the point count first, then each point in order from the flat x, y list, with z 0.
	/// </summary>
	static void Line(LineRenderer lr, params float[] xy)
	{
		Assert.Equal(xy.Length / 2, lr.positionCount);
		for (int i = 0; i < lr.positionCount; i++) Near(new Vector3(xy[2 * i], xy[2 * i + 1]), lr.GetPosition(i));
	}

	// The points of a line where the circle (radius .5) touched the floor whose top is at y = -2.5.
	static int Contacts(LineRenderer lr) => Enumerable.Range(0, lr.positionCount).Count(i => Mathf.Abs(lr.GetPosition(i).y + 1.99f) < 1e-3f);

	[Fact]
	public void ReflectAimsAsLongAsSpaceIsHeldThenMovesAlongThePath()
	{
		Cam(); Wall(3, 0, 1, 10); Mouse(5, 0);
		var r = Make<Reflect>();
		r.lr = r.gameObject.AddComponent<LineRenderer>();
		r.lm = 1 << 8; r._loadUnitsPerSecond = 1; r.maxDist = 10; r._unitsPerSecond = 5;
		r._movementCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)); // eased in and out
		Input.SetKey(KeyCode.Space, true);
		Step(1, .125f);
		Step(1, .3f); // held .3 s: (.3² + .01) x 1 x 10 = 1 unit
		Line(r.lr, 0, 0, 1, 0);
		Step(1, .4f); // held .7 s: 5 units, bouncing back off the wall
		// Five units: 2 units out to the wall, then 3 units back.
		Line(r.lr, 0, 0, 2, 0, -1, 0);
		Input.SetKey(KeyCode.Space, false);
		Step(1, .125f);
		Near(new Vector3(.21484375f, 0), r.transform.position); // 5 x ease(.125)
		Step(3, .125f);
		// Half a second at 5 units per second over a 5-unit path gives ease(.5) = .5, or 2.5
		// units: 2 out and 0.5 back, so x is 1.5.
		Near(new Vector3(1.5f, 0), r.transform.position);
		Step(6, .125f); // (float steps may need a ninth)
		Near(new Vector3(-1, 0), r.transform.position);
		Assert.False(r.isMoving);
		Input.SetKey(KeyCode.Space, true);
		Step(1, .125f);
		// On the first step of a new hold, the held time is still 0: .01 × 1 × 10 = 0.1 units,
		// from −1 to −0.9, aimed toward the mouse at x 5.
		Line(r.lr, -1, 0, -.9f, 0);
	}

	// The circle starts on the player's own collider: that one is not hit, the wall is, and the aim loop ends.
	[Theory, InlineData(false), InlineData(true)]
	public void AimLinesStartingOnTheirOwnColliderEnd(bool line)
	{
		Cam(); Wall(3, 0, 1, 10); Mouse(5, 0);
		var c = Make<CircleCollider2D>("Player");
		c.gameObject.layer = 8;
		var lr = c.gameObject.AddComponent<LineRenderer>();
		if (line) { var l = c.gameObject.AddComponent<ReflectLine>(); l.lr = lr; l.lm = 1 << 8; l.maxDist = .5f; }
		else { var r = c.gameObject.AddComponent<Reflect>(); r.lr = lr; r.lm = 1 << 8; r._loadUnitsPerSecond = 1; r.maxDist = 25; Input.SetKey(KeyCode.Space, true); }
		// Runs on a pool thread with a 3 s limit, so a loop that never ends fails the test instead
		// of hanging it.
		Assert.True(Task.Run(() => Step(2, .3f)).Wait(3000), "the aim loop never ends");
		Near(new Vector3(2, 0), lr.GetPosition(1)); // 2.5 units, to the wall
	}

	[Fact]
	public void ReflectLineFollowsTheMouseAndAClickMovesAlongIt()
	{
		Cam(); Wall(3, 0, 1, 10); Wall(-2, 0, 1, 10); Mouse(5, 0);
		var r = Make<ReflectLine>();
		r.lr = r.gameObject.AddComponent<LineRenderer>();
		r.lm = 1 << 8; r.maxDist = 1; r._unitsPerSecond = 5;
		r._movementCurve = AnimationCurve.Linear(0, 0, 1, 1);
		Step(1, .125f);
		// The path holds 5 units: 2 to the right wall, then 3 back to x −1, where the left wall
		// stops it.
		Line(r.lr, 0, 0, 2, 0, -1, 0);
		Input.SetMouseButton(0, true);
		Step(1, .125f);
		// Linear curve at 5 units per second: one .125 s step moves 0.625.
		Near(new Vector3(.625f, 0), r.transform.position);
		Step(3, .125f);
		Near(new Vector3(1.5f, 0), r.transform.position);
		Step(5, .125f);
		Near(new Vector3(-1, 0), r.transform.position);
		Assert.False(r.isMoving);
	}

	[Fact]
	public void JumperLineSlowsTimeWhileDraggingThenFliesAndBounces()
	{
		Cam(); Wall(0, -3, 100, 1);
		var j = Make<JumperLine>();
		j.lr = j.gameObject.AddComponent<LineRenderer>();
		j.beat = j.gameObject.AddComponent<AudioSource>();
		j.reverb = j.gameObject.AddComponent<AudioReverbFilter>();
		j.plop = Make<AudioSource>("Plop");
		j.plops = new[] { AudioClip.Create("a", 1, 1, 1, false), AudioClip.Create("b", 1, 1, 1, false) };
		j.lm = 1 << 8; j.bounces = 2;
		Step();
		Mouse(0, 0); Input.SetMouseButton(0, true);
		Step();
		Mouse(1, 1);
		Step(59);
		// After 59 held steps, time has slowed to a scale of 0.02.
		Assert.Equal(.02f, Time.timeScale, 3);
		float v = 1 - Time.timeScale;
		Assert.Equal(v, j.beat.volume, 4);
		Assert.Equal(-1454 * v, j.reverb.dryLevel, 2);
		Assert.Equal(-1300 * (1 - v), j.reverb.roomLF, 2);
		Vector3 o = j.transform.position + Vector3.up * .001f;
		Near(o, j.lr.GetPosition(0));
		// Point 1 repeats o, so point 2 is the first point further along the arc.
		Near(o + new Vector3(.2f, .2f - .04905f), j.lr.GetPosition(2)); // drag (1, 1) x sensivity 2, .1 s on (o comes twice)
		Assert.Equal(2, Contacts(j.lr));

		Input.SetMouseButton(0, false);
		Step();
		Vector3 p0 = j.transform.position + Vector3.up * .001f;
		float t0 = Time.time;
		Step(5);
		float t = Time.time - t0;
		Near(p0 + new Vector3(2, 2) * t + (Vector3)Physics2D.gravity * (.5f * t * t), j.transform.position);
		// Stopped here so that isPlaying below can come only from a later bounce.
		j.plop.Stop();
		// Steps until the speed is 2 or less, at most 300 times. The expected speed √8 × .5 is
		// half the launch speed of |(2, 2)| = √8, moving upward, with a clip from plops playing.
		for (int i = 0; i < 300 && j.velocity > 2; i++) Step();
		Assert.Equal(Mathf.Sqrt(8) * .5f, j.velocity, 3);
		Assert.True(j.direction.y > 0);
		Assert.True(j.plop.isPlaying);
		Assert.Contains(j.plop.clip, j.plops);
	}

	[Fact]
	public void JumperRigidbodyShowsTheDragsTrajectoryAndLaunchesOnRelease()
	{
		Cam(); Wall(0, -3, 100, 1);
		var j = Make<JumperRigidbody>();
		j.lr = j.gameObject.AddComponent<LineRenderer>();
		j.lm = 1 << 8; j.bounces = 1;
		// The drag starts at (2, 2) and moves to (3, 3), a drag of (1, 1).
		Mouse(2, 2); Input.SetMouseButton(0, true);
		Step();
		Mouse(3, 3);
		Step();
		Near(Vector3.zero, j.lr.GetPosition(0));
		Near(new Vector3(.2f, .2f - .04905f), j.lr.GetPosition(1)); // drag (1, 1) x sensivity 2, .1 s on
		Assert.Equal(2, Contacts(j.lr)); // one bounce, up to the next contact
		Input.SetMouseButton(0, false);
		Step();
		// On release, the drag (1, 1) times 2 becomes the body's velocity.
		Near(new Vector2(2, 2), j.GetComponent<Rigidbody2D>().velocity);
	}

	/// <summary>
	/// A blank name leaves SampleScene, the scene the test starts in, as the active scene after
	/// Escape.
	/// </summary>
	[Theory, InlineData("Menu", "Menu"), InlineData(" ", "SampleScene")]
	public void LoadLevelLoadsTheNamedSceneOnEscape(string level, string loaded)
	{
		Make<LoadLevel>().level = level;
		Step();
		Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
		Input.SetKey(KeyCode.Escape, true);
		Step();
		Assert.Equal(loaded, SceneManager.GetActiveScene().name);
	}
}

// Issue 7: the Fantasy RPG panels and the UI helpers.
public class ToysUiTests : Scene
{
	/// <summary>
	/// GetField returns null for an unknown name, so a misspelt field throws a
	/// NullReferenceException here.
	/// </summary>
	internal static void Set(object o, string field, object value)
		=> o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);

	[Fact]
	public void PanelControlPagesWithItsButtonsAndArrowKeys()
	{
		var p = Make<PanelControlFantasyRPG>();
		var title = Make<TextMeshProUGUI>("Title", p.transform);
		var pages = new GameObject("Pages").transform;
		pages.SetParent(p.transform, false);
		foreach (var n in new[] { "Page_One", "Page_Two", "Page_Three" }) new GameObject(n).transform.SetParent(pages, false);
		var prev = Make<UnityEngine.UI.Button>("Prev", p.transform);
		var next = Make<UnityEngine.UI.Button>("Next", p.transform);
		// The title is expected to show the active page's name with the underscore as a space:
		// Page_Two becomes "Page Two".
		Set(p, "panelTransform", pages); Set(p, "buttonPrev", prev); Set(p, "buttonNext", next);
		void Shows(int page, string text)
		{
			Assert.Equal(text, title.text);
			for (int i = 0; i < 3; i++) Assert.Equal(i == page, pages.GetChild(i).gameObject.activeSelf);
			Assert.Equal(page > 0, prev.gameObject.activeSelf);
			Assert.Equal(page < 2, next.gameObject.activeSelf);
		}
		// Press and release across two steps, so each call counts as a single key press.
		void Key(KeyCode k) { Input.SetKey(k, true); Step(); Input.SetKey(k, false); Step(); }
		Step();
		Shows(0, "Page One");
		next.onClick.Invoke();
		Shows(1, "Page Two");
		Key(KeyCode.RightArrow);
		Shows(2, "Page Three");
		// The right arrow on the last page stays on page three, and next stays hidden.
		Key(KeyCode.RightArrow);
		Shows(2, "Page Three");
		Key(KeyCode.LeftArrow);
		Shows(1, "Page Two");
		prev.onClick.Invoke();
		Shows(0, "Page One");
	}

	[Fact]
	public void PanelTurnsItsOtherPanelsOnAndOffWithItself()
	{
		// The other panels follow the panel's own active state, through its disable and enable.
		var p = Make<PanelFantasyRPG>();
		var other = new GameObject("Stats");
		Set(p, "otherPanels", new[] { other });
		p.gameObject.SetActive(false);
		Assert.False(other.activeSelf);
		p.gameObject.SetActive(true);
		Assert.True(other.activeSelf);
	}

	[Fact]
	public void LoadingAnimFillsEasedPausesThenEmptiesBack()
	{
		var a = Make<LoadingAnim>();
		var img = a.GetComponent<Image>();
		// With time 1 and spacing .5, a cycle is the flip, four .125 s steps of pause, then eight
		// steps of fill.
		a.time = 1; a.spacing = .5f;
		void At(int frames, float fill, bool clockwise) { Step(frames, .125f); Assert.Equal(fill, img.fillAmount, 5); Assert.Equal(clockwise, img.fillClockwise); }
		At(5, 0, true); // the flip, then .5 s of pause
		At(1, .0078125f, true); // InOut cube of .125
		// Three more steps reach t = .5, where the eased curve is .5; four more steps fill it.
		At(3, .5f, true);
		At(4, 1, true);
		At(5, 1, false); // the flip, then the pause
		// Emptying mirrors filling: 1 − .0078125.
		At(1, .9921875f, false);
	}

	/// <summary>
	/// reverse moves fillOrigin to 2, and inverse shows 1 minus the fill.
	/// </summary>
	[Theory, InlineData(false, false), InlineData(true, false), InlineData(false, true)]
	public void LoadingAnimReversesInversesAndStops(bool reverse, bool inverse)
	{
		var a = Make<LoadingAnim>();
		var img = a.GetComponent<Image>();
		a.time = 1; a.spacing = .5f; a.reverse = reverse; a.inverse = inverse;
		Step(6, .125f);
		Assert.Equal(reverse ? 2 : 0, img.fillOrigin);
		Assert.Equal(inverse ? .9921875f : .0078125f, img.fillAmount, 5);
		// Once animate is off, the fill settles at 0, or 1 when inverse, runs counter-clockwise,
		// and stays there through a further 20 steps.
		a.animate = false;
		Step(20, .125f);
		Assert.Equal(inverse ? 1 : 0, img.fillAmount);
		Assert.False(img.fillClockwise);
		Step(20, .125f);
		Assert.Equal(inverse ? 1 : 0, img.fillAmount);
	}

	[Fact]
	public void SetTextFadesOutChangesTheTextAndFadesIn()
	{
		var text = Make<Text>();
		var mesh = Make<TextMesh>();
		text.text = mesh.text = "A";
		text.color = mesh.color = Color.red;
		Step(1, .125f);
		// The same calls on a Text and a TextMesh are checked together for text and alpha.
		text.SetText("B", .5f);
		mesh.SetText("B", .5f);
		void Is(string s, float alpha)
		{
			Assert.Equal(s, text.text); Assert.Equal(s, mesh.text);
			Assert.Equal(alpha, text.color.a, 4); Assert.Equal(alpha, mesh.color.a, 4);
		}
		Is("A", .9375f);
		Step(3, .125f);
		Is("A", 0);
		Step(1, .125f);
		Is("B", .0625f);
		Step(3, .125f);
		// The text changes only once alpha reaches 0, and the fade ends on the original red at
		// full alpha.
		Is("B", 1);
		Assert.Equal(Color.red, text.color);
	}

	[Fact]
	public void SetTextAgainWhileFadingTakesOverAndEndsInTheTextsColour()
	{
		var text = Make<Text>();
		var mesh = Make<TextMesh>();
		text.color = mesh.color = Color.red;
		Step(1, .125f);
		text.SetText("B", .5f); mesh.SetText("B", .5f);
		Step(1, .125f);
		float a = text.color.a;
		// A second call in mid-fade must not raise alpha above its current value, and the last
		// text with the original red must win.
		text.SetText("C", .5f); mesh.SetText("C", .5f);
		Assert.InRange(text.color.a, 0, a);
		Step(12, .125f);
		Assert.Equal(("C", "C"), (text.text, mesh.text));
		Assert.Equal(Color.red, text.color);
		Assert.Equal(Color.red, mesh.color);
	}

	[Fact]
	public void ToggleGroupCountsAndGetsItsToggles()
	{
		var g = Make<ToggleGroup>();
		var a = Make<Toggle>();
		var b = Make<Toggle>();
		a.group = g;
		b.group = g;
		Assert.Equal(2, g.Count());
		// Get indexes the toggles in the group; index 1 is b, the second toggle to join.
		Assert.Same(b, g.Get(1));
	}

	[Fact]
	public void SelectOnEnableSelectsItsObject()
	{
		// currentSelectedGameObject needs an EventSystem in the scene.
		var es = Make<EventSystem>();
		var menu = new GameObject("Menu");
		menu.SetActive(false);
		var target = new GameObject("Play");
		menu.AddComponent<SelectOnEnable>().toSelect = target;
		menu.SetActive(true);
		Assert.Same(target, es.currentSelectedGameObject);
	}

	[Fact]
	public void RecallCanvasNudgesAfterItsTicksOrEveryFrame()
	{
		var once = Make<RecallCanvas>().GetComponent<CanvasScaler>();
		var always = Make<RecallCanvas>();
		always.ticks = 0; always.constantRecall = true;
		var scaler = always.GetComponent<CanvasScaler>();
		Step();
		// With constantRecall, the value alternates: 99.999 on the first step and 100 on the
		// second.
		Assert.Equal(99.999f, scaler.referencePixelsPerUnit, 4);
		Step();
		Assert.Equal(100f, scaler.referencePixelsPerUnit, 4);
		Step(2);
		Assert.Equal(100f, once.referencePixelsPerUnit);
		Step();
		// The default component leaves 100 for four steps and shows 100.001 on the fifth.
		Assert.Equal(100.001f, once.referencePixelsPerUnit, 4);
	}
}

// Issue 7: the rendering drivers.
public class ToysRenderTests : Scene
{
	/// <summary>
	/// The material takes its shader's name, so each name in the tests matches both.
	/// </summary>
	static Material Mat(string name) => new Material(Shader.Find(name)) { name = name };

	[Fact]
	public void ShaderControlSetsTheGlobalTimes()
	{
		Make<ShaderControl>();
		Time.timeScale = .5f;
		Step(1, .125f); // scaled time .0625: a quarter of prem's 4 Hz
		Assert.Equal(.0625f, Shader.GetGlobalFloat("iTime"));
		// iTime follows scaled time, .0625, and uTime follows unscaled time, .125.
		Assert.Equal(.125f, Shader.GetGlobalFloat("uTime"));
		Assert.Equal(1, Shader.GetGlobalFloat("prem1"), 4);
		Assert.Equal(1, Shader.GetGlobalFloat("prem2"), 4);
		Assert.Equal(.5f, Shader.GetGlobalFloat("prem3"), 4);
		// Two more steps make scaled time .1875.
		Step(2, .125f); // three quarters
		Assert.Equal(-1, Shader.GetGlobalFloat("prem1"), 4);
		Assert.Equal(0, Shader.GetGlobalFloat("prem2"), 4);
		Assert.Equal(0, Shader.GetGlobalFloat("prem3"), 4);
	}

	[Fact]
	public void ShaderAnimationCurveDrivesACopyOfItsMaterial()
	{
		var go = new GameObject("Water");
		// Built inactive so that every field is set before the component first runs.
		go.SetActive(false);
		var s = go.AddComponent<ShaderAnimationCurve>();
		var m = Mat("Water");
		var copy = Make<MeshRenderer>();
		s.material = m; s.copyTo = copy; s.randomizeTime = false; s.timeLoop = 2;
		s.elements = new[] { new ShaderCurveElement { parameter = "_Wave", curve = AnimationCurve.Linear(0, 0, 1, 10) } };
		s.randomize = new[] {
			new ShaderRandomElement { parameter = "_Seed", range = new Vector2(2, 4) },
			new ShaderRandomElement { parameter = "_Shape", range = new Vector2(2, 4), curve = new AnimationCurve(new Keyframe(0, .5f)) } };
		s.parameters = new[] { new ShaderElement { parameter = "_Fixed", value = 7 } };
		go.SetActive(true);
		var mat = copy.sharedMaterial;
		// The component copies the material onto copyTo and works on that copy, leaving m at its
		// defaults.
		Assert.NotSame(m, mat);
		Assert.Same(mat, s.material);
		Assert.Equal(0, m.GetFloat("_Fixed"));
		Assert.Equal(7, mat.GetFloat("_Fixed"));
		// A curve value of .5 picks the middle of range (2, 4), which is 3; without a curve, _Seed
		// only has to fall in the range.
		Assert.Equal(3, mat.GetFloat("_Shape"));
		Assert.InRange(mat.GetFloat("_Seed"), 2, 4);
		Step(1, .5f);
		// timeLoop 2: at 0.5 s the curve reads at .5 / 2 = .25, giving 2.5.
		Assert.Equal(2.5f, mat.GetFloat("_Wave"), 3);
		Step(4, .5f);
		// At 2.5 s the loop has wrapped back to 0.5 s, so the value is again 2.5.
		Assert.Equal(2.5f, mat.GetFloat("_Wave"), 3);
	}

	// 0: a material, 1: a renderer's own materials, 2: a renderer's shared materials.
	[Theory, InlineData(0), InlineData(1), InlineData(2)]
	public void PlayMaterialValueAnimatesBetweenMinAndMax(int target)
	{
		var m = Mat("Dissolve");
		var r = Make<MeshRenderer>();
		r.sharedMaterials = new[] { m, Mat("Other") };
		var p = Make<PlayMaterialValue>();
		if (target == 0) p.material = m; else if (target == 1) p.renderer = r; else p.sharedRenderer = r;
		float Value() => (target == 1 ? r.materials[1] : m).GetFloat("_decoil");
		Step(1, .25f);
		p.LaunchAnimation(0);
		Assert.Equal(.25f, Value());
		Step(3, .25f);
		Assert.Equal(1, Value());
		p.ReverseAnimation(.5f);
		Step(1, .25f);
		Assert.Equal(1, Value());
		Step(1, .25f);
		Assert.Equal(.75f, Value());
		Step(3, .25f);
		Assert.Equal(0, Value());
		// The own-materials path changes an instance, so the shared m keeps 0.
		if (target == 1) Assert.Equal(0, m.GetFloat("_decoil"));
		// The shared-materials path animates m in place without swapping it.
		if (target == 2) Assert.Same(m, r.sharedMaterial);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void SetMaterialRecursiveOnTheTargetPlatforms(bool conform)
	{
		var a = Mat("A");
		var mat = Mat("Mobile");
		var s = Make<SetMaterialRecursive>();
		var root = s.gameObject.AddComponent<MeshRenderer>();
		root.sharedMaterial = a;
		var child = Make<MeshRenderer>("Child", s.transform);
		child.sharedMaterials = new[] { a, a };
		var leaf = Make<MeshRenderer>("Leaf", child.transform);
		leaf.sharedMaterial = a;
		s.matToSet = mat;
		// The list holds either the running platform or WebGL; the expected results show that only
		// a match swaps every material slot on the object and its descendants.
		s.targetPlatforms.platforms = new[] { conform ? Application.platform : RuntimePlatform.WebGLPlayer };
		Step();
		foreach (var r in new[] { root, child, leaf })
			foreach (var m in r.sharedMaterials) Assert.Same(conform ? mat : a, m);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void RTMatchScreenSizeFollowsTheScreen(bool hasTexture)
	{
		var cam = Make<Camera>();
		if (hasTexture) cam.targetTexture = new RenderTexture(8, 8, 0);
		var rt = cam.gameObject.AddComponent<RTMatchScreenSize>();
		rt.quality = .5f;
		rt.material = Mat("Mirror");
		Step();
		// quality .5 of the 1920 × 1080 screen gives 960 × 540, with or without a starting
		// texture.
		Assert.Equal((960, 540), (cam.targetTexture.width, cam.targetTexture.height));
		Assert.Same(cam.targetTexture, rt.material.GetTexture("_Reflections"));
		Screen.SetResolution(800, 600, false);
		Step();
		// After a resize to 800 × 600, the texture is 400 × 300 and is still bound to
		// _Reflections.
		Assert.Equal((400, 300), (cam.targetTexture.width, cam.targetTexture.height));
		Assert.Same(cam.targetTexture, rt.material.GetTexture("_Reflections"));
	}

	[Fact]
	public void DiskGeneratorBuildsARingOverTheRanges()
	{
		var d = Make<DiskGenerator>();
		// Inner radius 1, outer radius 2, a 45° step, and two ranges: 0–90 and 180–200.
		d.Generate(1, 2, 45, new List<Vector2Int> { new Vector2Int(90, 0), new Vector2Int(180, 200) });
		var mesh = d.GetComponent<MeshFilter>().mesh;
		var v = mesh.vertices;
		Assert.Equal(10, v.Length); // 0, 45, 90 then 180, 200 degrees
		// Two triangles join each pair of neighbouring angles within a range; none joins vertex 5
		// to vertex 6 across the gap between the ranges.
		Assert.Equal(new[] { 1, 0, 2, 2, 1, 3, 3, 2, 4, 4, 3, 5, 7, 6, 8, 8, 7, 9 }, mesh.triangles);
		for (int i = 0; i < v.Length; i++)
		{
			// Even vertices are inner, with radius 1 and alpha 1; odd vertices are outer, with
			// radius 2 and alpha 0.
			Assert.Equal(i % 2 == 0 ? 1 : 2, v[i].magnitude, 4);
			Assert.Equal(i % 2 == 0 ? 1 : 0, mesh.colors[i].a);
		}
		ToysAimTests.Near(new Vector3(0, 0, 1), v[0]);
		// 0° lies along +z, and 90° lies along +x.
		ToysAimTests.Near(new Vector3(1, 0, 0), v[4]);
		ToysAimTests.Near(new Vector3(0, 0, -2), v[7]);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void QualityComponentAppliesAndReappliesItsSettings(bool sized)
	{
		var go = new GameObject("Quality");
		// Built inactive so that every setting is in place before activation applies them.
		go.SetActive(false);
		var q = go.AddComponent<QualityComponent>();
		q.screenSize = sized ? new Vector2Int(800, 600) : Vector2Int.zero;
		q.fps = 30; q.vSync = 0; q.sleepTimeout = 5; q.neverSleep = !sized;
		go.SetActive(true);
		// A zero screenSize leaves the width at 1920, and windowed mode is set in both cases.
		Assert.Equal(sized ? 800 : 1920, Screen.width);
		Assert.False(Screen.fullScreen);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(0, QualitySettings.vSyncCount);
		// neverSleep takes precedence over the 5 s timeout.
		Assert.Equal(sized ? 5 : SleepTimeout.NeverSleep, Screen.sleepTimeout);
		q.SetFps(50.4f);
		// 50.4 frames per second yields a target of 50.
		Assert.Equal(50, Application.targetFrameRate);
	}
}
