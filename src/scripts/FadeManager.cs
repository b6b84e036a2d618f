/*
 * Animates colours, alpha and image fill amounts over time. Each Fade or Fill overload either sets
 * the target at once when time is zero or less, or stores a record of start value, end value and
 * timing in a static dictionary keyed by the object, replacing any record already held for it.
 * Each LateUpdate passes every non-empty dictionary to its Handle method, which writes the
 * interpolated value, advances the record's progress t and drops records whose object is destroyed
 * or whose t has reached 1. The dictionaries are static, so all instances share one set of
 * records.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SylaLio.Fade
{
    /// <summary>
    /// Derives from a generic Singleton base; the fading state itself lives in the static fields
    /// below, not on the instance.
    /// </summary>
    public class FadeManager : Singleton<FadeManager>
    {
    	/// <summary>
    	/// One record per Renderer, holding start and end colours per material slot rather than a
    	/// single colour pair.
    	/// </summary>
    	private static Dictionary<Renderer,fadinRenderer> renderers = new Dictionary<Renderer, fadinRenderer>();
        /// <summary>
        /// Legacy TextMesh colour records; TextMesh is not a uGUI Graphic, so it has its own table.
        /// </summary>
        private static Dictionary<TextMesh, fadinGraphic> textMeshes = new Dictionary<TextMesh, fadinGraphic>();
        private static Dictionary<SpriteRenderer, fadinGraphic> spriteRenderers = new Dictionary<SpriteRenderer, fadinGraphic>();
        /// <summary>
        /// Records for any uGUI Graphic, such as Image or Text, keyed by the component.
        /// </summary>
        private static Dictionary<Graphic, fadinGraphic> graphics = new Dictionary<Graphic, fadinGraphic>();
        /// <summary>
        /// Fill records for UI Images; the tween drives Image.fillAmount between startFill and
        /// endFill.
        /// </summary>
        private static Dictionary<Image,fill> filling = new Dictionary<Image, fill>();
        /// <summary>
        /// Fill records for CustomFillImage, applied to its remapedFillAmount.
        /// </summary>
        private static Dictionary<CustomFillImage, fill> customFilling = new Dictionary<CustomFillImage, fill>();
        /// <summary>
        /// Keyed by the Material itself, so a colour change shows on every renderer that uses that
        /// material.
        /// </summary>
        private static Dictionary<Material, fadinGraphic> sharedMaterials = new Dictionary<Material, fadinGraphic>();

        /// <summary>
        /// LateUpdate runs after every Update of the frame, so a fade requested during any Update
        /// gets its first step before rendering. Each handler is skipped while its dictionary is
        /// empty.
        /// </summary>
        private void LateUpdate()
        {
            if (renderers.Count > 0)
            {
                HandleRenderers();
            }
            if (spriteRenderers.Count > 0)
            {
                HandleSpriteRenderers();
            }
            if(textMeshes.Count > 0)
            {
                HandleTextMeshes();
            }
            if(graphics.Count > 0)
            {
                HandleGraphics();
            }
            if(filling.Count > 0)
            {
                HandleFillers();
            }
            if (sharedMaterials.Count > 0)
            {
                HandleMaterials();
            }
            if (customFilling.Count > 0)
            {
                HandleCustomFillers();
            }
        }

        public void HandleRenderers()
        {
            // The loop only reads the dictionary; removals wait in this list until the foreach
            // ends, so the dictionary is not changed while it is being walked.
            List<Renderer> remove = new List<Renderer>();

            foreach(KeyValuePair<Renderer,fadinRenderer> el in renderers)
            {
                // Unity's overloaded == reports a destroyed object as null while it is still
                // stored as a key, so records for destroyed renderers are dropped here without
                // being touched.
                if(el.Key == null)
                {
                    remove.Add(el.Key);
                    continue;
                }

                // Nothing is written while t is below zero, but t still advances at the bottom of
                // the loop, so a negative t holds the fade back until it climbs to zero.
                if (el.Value.t >= 0)
                {
                    // Alpha-only fades keep each material's current red, green and blue and lerp
                    // only alpha, so colour changes made elsewhere during the fade survive.
                    if(el.Value.alphaOnly)
                    {
                        for (int i = 0; i < el.Value.materials.Length; i++)
                        {
                            if (el.Value.materials[i] != null)
                            {
                                // The same fraction feeds every material; with ease on, t goes
                                // through Easer.Ease with InOut and Quart first.
                                el.Value.materials[i].color = new Color(el.Value.materials[i].color.r,
                                    el.Value.materials[i].color.g,
                                    el.Value.materials[i].color.b,
                                    Mathf.Lerp(el.Value.startColors[i].a, el.Value.endColors[i].a, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t));
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < el.Value.materials.Length; i++)
                        {
                            if (el.Value.materials[i] != null)
                            {
                                // Full-colour fades lerp all four channels from startColors[i] to
                                // endColors[i], indexed by material slot, so both arrays must be
                                // at least as long as materials.
                                el.Value.materials[i].color = Color.Lerp(el.Value.startColors[i], el.Value.endColors[i], el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t);
                            }
                        }
                    }
                    
                }

                // The check comes after the write, so the frame on which t first reaches 1 still
                // writes a value before the record is dropped, and with ease off Lerp clamps t to
                // 1 and writes the exact end colour. Example: time 0.3 and deltaTime 0.016 add
                // about 0.053 per frame, so from t 0 the 20th LateUpdate sees t at about 1.013,
                // writes the end colour and removes the record.
                if (el.Value.t >= 1)
                {
                    remove.Add(el.Key);
                }

                // Progress is elapsed seconds divided by duration; unscaledDeltaTime keeps a fade
                // running while Time.timeScale is 0, for example in a pause menu.
                el.Value.t += (el.Value.ignoreTimeScale ? (Time.unscaledDeltaTime / el.Value.time) : (Time.deltaTime / el.Value.time));
            }

            foreach (var item in remove)
            {
                // Any exception from Remove is swallowed, so the remaining keys in the list are
                // still removed.
                try
                {
                    renderers.Remove(item);
                }
                catch { }
            }
        }

        /// <summary>
        /// Same write, check, advance cycle as HandleRenderers, but with a single colour pair per
        /// SpriteRenderer stored as startColor and endColor.
        /// </summary>
        public void HandleSpriteRenderers()
        {
            List<SpriteRenderer> remove = new List<SpriteRenderer>();

            foreach (KeyValuePair<SpriteRenderer, fadinGraphic> el in spriteRenderers)
            {
                if (el.Key == null)
                {
                    remove.Add(el.Key);
                    continue;
                }

                // Alpha-only mode reads the sprite's current RGB each frame and lerps only alpha;
                // while t is negative neither branch runs.
                if (el.Value.alphaOnly && el.Value.t >= 0)
                {
                    el.Key.color = new Color(el.Key.color.r,
                        el.Key.color.g,
                        el.Key.color.b,
                        Mathf.Lerp(el.Value.startColor.a, el.Value.endColor.a, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t));
                }
                else if (!el.Value.alphaOnly && el.Value.t >= 0)
                {
                    // Example: start white, end black, linear, t 0.25 gives grey (0.75, 0.75,
                    // 0.75, 1).
                    el.Key.color = Color.Lerp(el.Value.startColor, el.Value.endColor, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t);
                }

                if (el.Value.t >= 1)
                {
                    remove.Add(el.Key);
                }

                el.Value.t += (el.Value.ignoreTimeScale ? (Time.unscaledDeltaTime / el.Value.time) : (Time.deltaTime / el.Value.time));
            }

            foreach (var item in remove)
            {
                try
                {
                    spriteRenderers.Remove(item);
                }
                catch { }
            }
        }

        /// <summary>
        /// Drives colours of uGUI components deriving from Graphic, such as Image and Text, in the
        /// same write, check, advance order as the other handlers.
        /// </summary>
        public void HandleGraphics()
        {
            List<Graphic> remove = new List<Graphic>();

            foreach (KeyValuePair<Graphic, fadinGraphic> el in graphics)
            {
                if (el.Key == null)
                {
                    remove.Add(el.Key);
                    continue;
                }

                if (el.Value.alphaOnly && el.Value.t >= 0)
                {
                    el.Key.color = new Color(el.Key.color.r,
                        el.Key.color.g,
                        el.Key.color.b,
                        Mathf.Lerp(el.Value.startColor.a, el.Value.endColor.a, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t));
                }
                else if (!el.Value.alphaOnly && el.Value.t >= 0)
                {
                    el.Key.color = Color.Lerp(el.Value.startColor, el.Value.endColor, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t);
                }

                if (el.Value.t >= 1)
                {
                    remove.Add(el.Key);
                }

                el.Value.t += (el.Value.ignoreTimeScale ? (Time.unscaledDeltaTime / el.Value.time) : (Time.deltaTime / el.Value.time));
            }

            foreach (var item in remove)
            {
                try
                {
                    graphics.Remove(item);
                }
                catch { }
            }
        }

        /// <summary>
        /// Legacy TextMesh colours, with the negative-t gate wrapped around both the alpha-only and
        /// full-colour branches.
        /// </summary>
        public void HandleTextMeshes()
        {
            List<TextMesh> remove = new List<TextMesh>();

            foreach (KeyValuePair<TextMesh, fadinGraphic> el in textMeshes)
            {
                if (el.Key == null)
                {
                    remove.Add(el.Key);
                    continue;
                }

                if (el.Value.t >= 0)
                {
                    if (el.Value.alphaOnly)
                    {
                        el.Key.color = new Color(el.Key.color.r,
                        el.Key.color.g,
                        el.Key.color.b,
                        Mathf.Lerp(el.Value.startColor.a, el.Value.endColor.a, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t));
                    }
                    else
                    {
                        el.Key.color = Color.Lerp(el.Value.startColor, el.Value.endColor, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t);
                    }
                }

                if (el.Value.t >= 1)
                {
                    remove.Add(el.Key);
                }

                el.Value.t += (el.Value.ignoreTimeScale ? (Time.unscaledDeltaTime / el.Value.time) : (Time.deltaTime / el.Value.time));
            }

            foreach (var item in remove)
            {
                try
                {
                    textMeshes.Remove(item);
                }
                catch { }
            }
        }

        /// <summary>
        /// Animates Image.fillAmount instead of colour, reading startFill and endFill from the
        /// record.
        /// </summary>
        public void HandleFillers()
        {
            List<Image> remove = new List<Image>();

            foreach (KeyValuePair<Image, fill> el in filling)
            {
                if (el.Key == null)
                {
                    remove.Add(el.Key);
                    continue;
                }

                if (el.Value.t >= 0)
                {
                    // Example: startFill 0.2, endFill 0.8, ease off, t 0.5 gives 0.2 + 0.6 × 0.5 =
                    // 0.5.
                    el.Key.fillAmount = Mathf.Lerp(el.Value.startFill, el.Value.endFill, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t);
                }

                if (el.Value.t >= 1)
                {
                    remove.Add(el.Key);
                }

                el.Value.t += (el.Value.ignoreTimeScale ? (Time.unscaledDeltaTime / el.Value.time) : (Time.deltaTime / el.Value.time));
            }

            foreach (var item in remove)
            {
                try
                {
                    filling.Remove(item);
                }
                catch { }
            }
        }

        /// <summary>
        /// Same as HandleFillers, but writes remapedFillAmount on a CustomFillImage.
        /// </summary>
        public void HandleCustomFillers()
        {
            List<CustomFillImage> remove = new List<CustomFillImage>();

            foreach (KeyValuePair<CustomFillImage, fill> el in customFilling)
            {
                if (el.Key == null)
                {
                    remove.Add(el.Key);
                    continue;
                }

                if (el.Value.t >= 0)
                {
                    // Same interpolation as the Image filler; only the written property differs.
                    el.Key.remapedFillAmount = Mathf.Lerp(el.Value.startFill, el.Value.endFill, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t);
                }

                if (el.Value.t >= 1)
                {
                    remove.Add(el.Key);
                }

                el.Value.t += (el.Value.ignoreTimeScale ? (Time.unscaledDeltaTime / el.Value.time) : (Time.deltaTime / el.Value.time));
            }

            foreach (var item in remove)
            {
                try
                {
                    customFilling.Remove(item);
                }
                catch { }
            }
        }

        /// <summary>
        /// Tweens Material.color directly on the keyed material, so one record changes the look of
        /// every renderer using that material.
        /// </summary>
        public void HandleMaterials()
        {
            List<Material> remove = new List<Material>();

            foreach (KeyValuePair<Material, fadinGraphic> el in sharedMaterials)
            {
                if (el.Key == null)
                {
                    remove.Add(el.Key);
                    continue;
                }

                if (el.Value.t >= 0)
                {
                    if (el.Value.alphaOnly)
                    {
                        el.Key.color = new Color(el.Key.color.r,
                        el.Key.color.g,
                        el.Key.color.b,
                        Mathf.Lerp(el.Value.startColor.a, el.Value.endColor.a, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t));
                    }
                    else
                    {
                        // Example: fading a shared material from opaque to alpha 0 hides every
                        // object using it together.
                        el.Key.color = Color.Lerp(el.Value.startColor, el.Value.endColor, el.Value.ease ? Easer.Ease(el.Value.t, EaseType.InOut, EaseFunc.Quart) : el.Value.t);
                    }
                }

                if (el.Value.t >= 1)
                {
                    remove.Add(el.Key);
                }

                el.Value.t += (el.Value.ignoreTimeScale ? (Time.unscaledDeltaTime / el.Value.time) : (Time.deltaTime / el.Value.time));
            }

            foreach (var item in remove)
            {
                try
                {
                    sharedMaterials.Remove(item);
                }
                catch { }
            }
        }

        /// <summary>
        /// With time zero or less the colour is set at once and nothing is queued. Otherwise the
        /// start colour is read now, so calling again mid-fade restarts from the partly faded
        /// colour, and the new record replaces the old one under the same key.
        /// </summary>
        public void Fade(Material o, Color target, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                o.color = target; return;
            }

            if (sharedMaterials.ContainsKey(o))
            {
                sharedMaterials[o] = new fadinGraphic(o.color, target, time, delay, ease, ignoreTimeScale);
            }
            else
            {
                sharedMaterials.Add(o, new fadinGraphic(o.color, target, time, delay, ease, ignoreTimeScale));
            }
            
        }

        /// <summary>
        /// Alpha overload: the end colour copies the material's current RGB with the new alpha, and
        /// an extra true argument is passed to the record, which the colour overloads leave out.
        /// </summary>
        public void Fade(Material o, float alpha, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                o.color = new Color(o.color.r,o.color.g,o.color.b,alpha);
                return;
            }

            if (sharedMaterials.ContainsKey(o))
            {
                sharedMaterials[o] = new fadinGraphic(o.color, new Color(o.color.r, o.color.g, o.color.b, alpha), time, delay, ease, ignoreTimeScale, true);
            }
            else
            {
                sharedMaterials.Add(o, new fadinGraphic(o.color, new Color(o.color.r, o.color.g, o.color.b, alpha), time, delay, ease, ignoreTimeScale, true));
            }
        }

        //3D
        public void Fade(Renderer o, Color target, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            // Renderer.materials gives this renderer's own material instances, so fading one
            // renderer leaves others that use the same material asset unchanged.
            if(time <= 0)
            {
                for (int i = 0; i < o.materials.Length; i++)
                {
                    o.materials[i].color = target;
                }
                return;
            }

            // One start and end colour per material slot, with every slot given the same target.
            // Example: a renderer with a red and a blue material faded to white yields from =
            // {red, blue} and to = {white, white}.
            Color[] from = new Color[o.materials.Length];
            Color[] to = new Color[o.materials.Length];
            for (int i = 0; i < o.materials.Length; i++)
            {
                from[i] = o.materials[i].color;
                to[i] = target;
            }
            // An existing record for o is overwritten, so a second call ends the first fade and
            // starts from the colours captured above.
            if (renderers.ContainsKey(o))
            {
                renderers[o] = new fadinRenderer(o, from, to, time, delay, ease, ignoreTimeScale);
            }
            else
            {
                renderers.Add(o, new fadinRenderer(o, from, to, time, delay, ease, ignoreTimeScale));
            }
            
        }

        /// <summary>
        /// Alpha variant: each slot keeps its own RGB and only the alpha target is shared, so alpha
        /// 0 on red and blue materials fades them to transparent red and transparent blue.
        /// </summary>
        public void Fade(Renderer o, float alpha, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                for (int i = 0; i < o.materials.Length; i++)
                {
                    // Each slot keeps its own RGB; only alpha is set.
                    o.materials[i].color = new Color(o.materials[i].color.r,
                        o.materials[i].color.g,
                        o.materials[i].color.b,
                        alpha);
                }
                return;
            }

            Color[] from = new Color[o.materials.Length];
            Color[] to = new Color[o.materials.Length];
            for (int i = 0; i < o.materials.Length; i++)
            {
                from[i] = o.materials[i].color;
                to[i] = new Color(o.materials[i].color.r,
                    o.materials[i].color.g,
                    o.materials[i].color.b,
                    alpha);
            }
            if (renderers.ContainsKey(o))
            {
                renderers[o] = new fadinRenderer(o, from, to, time, delay, ease, ignoreTimeScale, true);
            }
            else
            {
                renderers.Add(o, new fadinRenderer(o, from, to, time, delay, ease, ignoreTimeScale, true));
            }
        }

        /// <summary>
        /// Covers any uGUI component deriving from Graphic: an immediate set when time is zero or
        /// less, otherwise a record that HandleGraphics plays back.
        /// </summary>
        public void Fade(Graphic o, Color target, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                o.color = target;
                return;
            }

            if (graphics.ContainsKey(o))
            {
                graphics[o] = new fadinGraphic(o.color, target, time, delay, ease, ignoreTimeScale);
            }
            else
            {
                graphics.Add(o, new fadinGraphic(o.color, target, time, delay, ease, ignoreTimeScale));
            }
        }

        /// <summary>
        /// The alpha target copies the Graphic's RGB at call time.
        /// </summary>
        public void Fade(Graphic o, float alpha, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                o.color = new Color(o.color.r,
                        o.color.g,
                        o.color.b,
                        alpha);
                return;
            }

            if (graphics.ContainsKey(o))
            {
                graphics[o] = new fadinGraphic(o.color, 
                    new Color(o.color.r,
                        o.color.g,
                        o.color.b,
                        alpha), time, delay, ease, ignoreTimeScale,true);
            }
            else
            {
                graphics.Add(o, 
                    new fadinGraphic(o.color,
                        new Color(o.color.r, 
                        o.color.g, 
                        o.color.b, 
                        alpha), time, delay, ease, ignoreTimeScale,true));
            }
        }

        /// <summary>
        /// SpriteRenderer version: the same immediate-or-queue rule, with records played back by
        /// HandleSpriteRenderers.
        /// </summary>
        public void Fade(SpriteRenderer o, Color target, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                o.color = target;
                return;
            }

            if (spriteRenderers.ContainsKey(o))
            {
                spriteRenderers[o] = new fadinGraphic(o.color, target, time, delay, ease, ignoreTimeScale);
            }
            else
            {
                spriteRenderers.Add(o, new fadinGraphic(o.color, target, time, delay, ease, ignoreTimeScale));
            }
        }

        /// <summary>
        /// Only alpha moves; the end colour takes its RGB from the sprite at call time.
        /// </summary>
        public void Fade(SpriteRenderer o, float alpha, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                o.color = new Color(o.color.r,
                        o.color.g,
                        o.color.b,
                        alpha);
                return;
            }

            if (spriteRenderers.ContainsKey(o))
            {
                spriteRenderers[o] = new fadinGraphic(o.color,
                    new Color(o.color.r,
                        o.color.g,
                        o.color.b,
                        alpha), time, delay, ease, ignoreTimeScale, true);
            }
            else
            {
                spriteRenderers.Add(o,
                    new fadinGraphic(o.color,
                        new Color(o.color.r,
                        o.color.g,
                        o.color.b,
                        alpha), time, delay, ease, ignoreTimeScale, true));
            }
        }

        /// <summary>
        /// TextMesh fades follow the same rule and are advanced by HandleTextMeshes.
        /// </summary>
        public void Fade(TextMesh o, Color target, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                o.color = target;
                return;
            }

            if (textMeshes.ContainsKey(o))
            {
                textMeshes[o] = new fadinGraphic(o.color, target, time, delay, ease, ignoreTimeScale);
            }
            else
            {
                textMeshes.Add(o, new fadinGraphic(o.color, target, time, delay, ease, ignoreTimeScale));
            }
        }

        /// <summary>
        /// Alpha-only TextMesh fade; a time of zero or less sets the alpha at once.
        /// </summary>
        public void Fade(TextMesh o, float alpha, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                o.color = new Color(o.color.r,
                        o.color.g,
                        o.color.b,
                        alpha);
                return;
            }

            if (textMeshes.ContainsKey(o))
            {
                textMeshes[o] = new fadinGraphic(o.color,
                    new Color(o.color.r,
                        o.color.g,
                        o.color.b,
                        alpha), time, delay, ease, ignoreTimeScale,true);
            }
            else
            {
                textMeshes.Add(o,
                    new fadinGraphic(o.color,
                        new Color(o.color.r,
                        o.color.g,
                        o.color.b,
                        alpha), time, delay, ease, ignoreTimeScale,true));
            }
        }

        /// <summary>
        /// The start value is the image's fillAmount at call time, so a second call mid-fill
        /// continues from wherever the bar currently is.
        /// </summary>
        public void Fill(Image o, float target, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                o.fillAmount = target;
                return;
            }

            if (filling.ContainsKey(o))
            {
                filling[o] = new fill(o.fillAmount, target, time, delay, ease, ignoreTimeScale);
            }
            else
            {
                filling.Add(o, new fill(o.fillAmount, target, time, delay, ease, ignoreTimeScale));
            }
        }

        /// <summary>
        /// Same as the Image overload, but reads and writes remapedFillAmount, so the start point
        /// comes from that property rather than fillAmount.
        /// </summary>
        public void Fill(CustomFillImage o, float target, float time = 0.3f, float delay = 0f, bool ease = true, bool ignoreTimeScale = false)
        {
            if (time <= 0)
            {
                o.remapedFillAmount = target;
                return;
            }

            if (customFilling.ContainsKey(o))
            {
                customFilling[o] = new fill(o.remapedFillAmount, target, time, delay, ease, ignoreTimeScale);
            }
            else
            {
                customFilling.Add(o, new fill(o.remapedFillAmount, target, time, delay, ease, ignoreTimeScale));
            }
        }
    }
}
