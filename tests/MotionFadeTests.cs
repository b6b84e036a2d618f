/*
 * Exercises the fade and fill extensions on renderers, sprites, UI images, text meshes and
 * materials, plus the recursive fade helpers, by stepping engine time in fixed frames and checking
 * the colour or fill reached. Each test builds its targets with Make, starts the motion, then
 * advances time with Step or Seconds before comparing through the tolerant Near checks inherited
 * from MotionScene.
 */
using SylaLio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MotionFadeTests : MotionScene
{
	/// <summary>
	/// Builds a Standard-shader material tinted c, so each renderer or material target starts from
	/// a known colour.
	/// </summary>
	static Material Mat(Color c) => new Material(Shader.Find("Standard")) { color = c };

	[Fact]
	public void FadeToEasesEveryKindOfTargetToTheColourOverTimeAfterTheDelay()
	{
		var c = new Color(1, 0, 0, 0);
		var r = Make<MeshRenderer>(); r.sharedMaterials = new[] { Mat(Color.white), Mat(Color.white) };
		var sr = Make<SpriteRenderer>(); var img = Make<Image>(); var tm = Make<TextMesh>();
		var mat = Mat(Color.white); var mats = new[] { Mat(Color.white), Mat(Color.white) };
		// Arguments are the target colour, two seconds of fade and a one-second delay.
		r.FadeTo(c, 2f, 1f); sr.FadeTo(c, 2f, 1f); img.FadeTo(c, 2f, 1f); tm.FadeTo(c, 2f, 1f); mat.FadeTo(c, 2f, 1f); mats.FadeTo(c, 2f, 1f);
		Color[] now() => new[] { r.materials[0].color, r.materials[1].color, sr.color, img.color, tm.color, mat.color, mats[0].color, mats[1].color };
		// Four half-second frames end one second past the delay, halfway through the fade; the
		// expected colour is white moved .0625 of the way to c, the eased value at that point.
		Step(4, .5f);
		foreach (var x in now()) Near(Color.Lerp(Color.white, c, .0625f), x);
		// Three more frames reach 3.5 seconds, past the three-second end, so every target must sit
		// exactly on c.
		Step(3, .5f);
		foreach (var x in now()) Near(c, x);
	}

	[Fact]
	public void FadeToAnAlphaKeepsEachTargetsOwnColour()
	{
		Color red = Color.red, blue = new Color(0, 0, 1, 1);
		var r = Make<MeshRenderer>(); r.sharedMaterials = new[] { Mat(red), Mat(blue) };
		var sr = Make<SpriteRenderer>(); sr.color = blue;
		var img = Make<Image>(); img.color = red;
		var tm = Make<TextMesh>(); tm.color = blue;
		var mat = Mat(red);
		// Alpha-only fades to .2 over one second; 1.25 seconds later each target must still hold
		// its own red or blue channels.
		r.FadeTo(.2f, 1f); sr.FadeTo(.2f, 1f); img.FadeTo(.2f, 1f); tm.FadeTo(.2f, 1f); mat.FadeTo(.2f, 1f);
		Step(5, .25f);
		Near(new Color(1, 0, 0, .2f), r.materials[0].color);
		Near(new Color(0, 0, 1, .2f), r.materials[1].color);
		Near(new Color(0, 0, 1, .2f), sr.color);
		Near(new Color(1, 0, 0, .2f), img.color);
		Near(new Color(0, 0, 1, .2f), tm.color);
		Near(new Color(1, 0, 0, .2f), mat.color);
	}

	[Fact]
	public void AnAlphaFadeLeavesTheColourAloneDuringItsDelay()
	{
		var sr = Make<SpriteRenderer>(); var img = Make<Image>();
		sr.FadeTo(0f, 1f, 1f); img.FadeTo(0f, 1f, 1f);
		Step(1, .25f);
		// Writing alpha .5 a quarter-second into the one-second delay and still reading .5 later
		// shows the pending fade does not write the colour before its delay ends.
		sr.color = img.color = new Color(1, 1, 1, .5f);
		Step(1, .25f);
		Near(.5f, sr.color.a); Near(.5f, img.color.a);
	}

	[Fact]
	public void FillToEasesAnImageAndACustomFillImageWithinItsRange()
	{
		var img = Make<Image>(); img.fillAmount = 0;
		var cfi = Make<CustomFillImage>(); cfi.minFill = .2f; cfi.maxFill = .6f; cfi.remapedFillAmount = 0;
		// fillAmount maps remapedFillAmount into minFill..maxFill, so 0 reads as .2.
		Near(.2f, cfi.fillAmount);
		img.FillTo(1f, 1f); cfi.FillTo(1f, 1f);
		Step(2, .25f);
		// Half a second in, the image has .0625 and the custom image .2 + .0625 × (.6 − .2) =
		// .225.
		Near(.0625f, img.fillAmount); Near(.225f, cfi.fillAmount);
		Step(3, .25f);
		Near(1f, img.fillAmount); Near(.6f, cfi.fillAmount); Near(1f, cfi.remapedFillAmount);
	}

	[Fact]
	public void ZeroTimeSetsAtOnceANewFadeReplacesTheRunningOneAndUnscaledIgnoresTimeScale()
	{
		var r = Make<MeshRenderer>(); r.sharedMaterials = new[] { Mat(Color.white) };
		var a = Make<Image>(); var cfi = Make<CustomFillImage>();
		r.FadeTo(.5f, 0f); a.FadeTo(Color.red, 0f); cfi.FillTo(.5f, 0f);
		// A zero time applies the end value on the call itself, with no frame stepped.
		Near(.5f, r.sharedMaterial.color.a); Near(Color.red, a.color); Near(.5f, cfi.fillAmount);

		var b = Make<Image>();
		b.FadeTo(Color.red, 1f);
		Step(1, .25f);
		// The expected (.75, .75, 1, 1) is white a quarter of the way to blue, with no trace of
		// the red fade this call replaced.
		b.FadeTo(new Color(0, 0, 1, 1), 1f, 0f, false);
		Step(2, .25f);
		Near(new Color(.75f, .75f, 1, 1), b.color);

		var u = Make<Image>(); var s = Make<Image>();
		u.FadeTo(Color.red, 1f, 0f, true, true); s.FadeTo(Color.red, 1f);
		// With timeScale 0, only the fade started with the last argument true moves during the
		// 1.25 seconds.
		Time.timeScale = 0;
		Step(5, .25f);
		Near(Color.red, u.color); Near(Color.white, s.color);
	}

	[Fact]
	public void ZeroTimeFadesOfARendererLeaveItsSharedMaterialAlone()
	{
		var m = Mat(Color.white);
		var a = Make<MeshRenderer>(); var b = Make<MeshRenderer>(); var o = Make<MeshRenderer>();
		// All three renderers share m, so any write to it would show on o.
		a.sharedMaterials = b.sharedMaterials = o.sharedMaterials = new[] { m };
		a.FadeTo(Color.red, 0f); b.FadeTo(.5f, 0f);
		Near(Color.red, a.materials[0].color); Near(new Color(1, 1, 1, .5f), b.materials[0].color);
		// The fades went to per-renderer material instances; m and the untouched renderer o keep
		// white.
		Near(Color.white, m.color); Near(Color.white, o.sharedMaterial.color);
	}

	[Fact]
	public void FadeToRecursiveFadesTheObjectAndItsActiveChildrenOnly()
	{
		var top = Make<Image>();
		var on = Make<TextMesh>("on", top.transform);
		// The inactive child must keep alpha 1 after the recursive fade.
		var off = Make<Image>("off", top.transform); off.gameObject.SetActive(false);
		top.gameObject.FadeToRecursive(0f, 1f);
		Step(5, .25f);
		Near(0f, top.color.a); Near(0f, on.color.a); Near(1f, off.color.a);
	}

	[Fact]
	public void FadeOnEnableRecusiveFadesInWhenEnabledAndOutWhenDisabled()
	{
		var img = Make<Image>(); img.color = new Color(1, 1, 1, .5f);
		var child = Make<TextMesh>("child", img.transform); child.color = new Color(1, 1, 1, .2f);
		var f = img.gameObject.AddComponent<FadeOnEnableRecusive>();
		// Adding the component raises both alphas to 1 at once, with no frame stepped.
		Near(1f, img.color.a); Near(1f, child.color.a);
		// Disabling fades the object and its child out within half a second; enabling fades them
		// back in.
		f.enabled = false;
		Seconds(.5f);
		Near(0f, img.color.a); Near(0f, child.color.a);
		f.enabled = true;
		Seconds(.5f);
		Near(1f, img.color.a); Near(1f, child.color.a);
	}
}
