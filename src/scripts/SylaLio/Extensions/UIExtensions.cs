/*
 * Holds UI helpers: a text change for Text and TextMesh that fades out, swaps the text and fades
 * back in; rich-text colour tag builders for strings; and reflective access to a ToggleGroup's
 * private toggle list. The text change keeps one running coroutine per component in a static
 * dictionary, together with the colour the component had before any transition began. A new call
 * therefore stops the old one and fades back to that first colour instead of a half-faded one.
 * Toggle access looks up the private field once and reuses it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace SylaLio
{
    public static class UIExtensions
    {
        /// <summary>
        /// Cached FieldInfo for ToggleGroup's private m_Toggles field; null until GetToggles first
        /// runs.
        /// </summary>
        private static FieldInfo _toggleListMember;
        // The running text transition of each text, and the colour it started from, kept when a new one takes over.
        private static readonly Dictionary<Component, (IEnumerator routine, Color origin)> _textTransitions = new Dictionary<Component, (IEnumerator, Color)>();

        #region Text

        public static void SetText(this Text textComponent, string newText, float time = .3f)
        {
            // A Text is a MonoBehaviour, so the routine runs on the component itself and is
            // stopped there.
            if (_textTransitions.TryGetValue(textComponent, out var running)) textComponent.StopCoroutine(running.routine);
            var routine = TextTransition(textComponent, newText, time);
            // The entry is stored before StartCoroutine so the routine's first step finds it. With
            // no running entry, running is default and its null routine selects the current colour
            // as origin.
            _textTransitions[textComponent] = (routine, running.routine != null ? running.origin : textComponent.color);
            textComponent.StartCoroutine(routine);
        }

        public static IEnumerator TextTransition(Text textComponent, string newText, float time = .3f)
        {
            float dt = 0f;
            Color from = textComponent.color;
            // from is the possibly half-faded current colour and origin the colour to restore. For
            // example, a second call made at alpha 0.4 fades from 0.4 to 0, swaps the text, then
            // rises back to the first call's alpha.
            Color origin = _textTransitions.TryGetValue(textComponent, out var running) ? running.origin : from;
            Color target = origin;
            target.a = 0f;

            while (dt < 1f)
            {
                dt = Mathf.Clamp01(dt + Time.deltaTime / time);
                textComponent.color = Color.Lerp(from, target, Easer.Ease(dt, EaseType.InOut, EaseFunc.Quart));
                yield return null;
            }

            textComponent.text = newText;
            // dt now runs back from 1 to 0, so the same lerp toward the transparent target returns
            // the colour to origin.
            while (dt > 0f)
            {
                dt = Mathf.Clamp01(dt - Time.deltaTime / time);
                textComponent.color = Color.Lerp(origin, target, Easer.Ease(dt, EaseType.InOut, EaseFunc.Quart));
                yield return null;
            }
            // A routine stopped by a newer call never gets here; the newer call has already
            // overwritten the entry.
            _textTransitions.Remove(textComponent);
        }

        public static void SetText(this TextMesh textComponent, string newText, float time = .3f)
        {
            // TextMesh is not a MonoBehaviour, so its routine runs on the singleton handler and is
            // stopped there.
            if (_textTransitions.TryGetValue(textComponent, out var running)) Singleton<SingletonCoroutineHandler>.Instance.StopCoroutine(running.routine);
            var routine = TextTransition(textComponent, newText, time);
            _textTransitions[textComponent] = (routine, running.routine != null ? running.origin : textComponent.color);
            Singleton<SingletonCoroutineHandler>.Instance.StartCoroutine(routine);
        }

        public static IEnumerator TextTransition(TextMesh textComponent, string newText, float time = .3f)
        {
            float dt = 0f;
            Color from = textComponent.color;
            Color origin = _textTransitions.TryGetValue(textComponent, out var running) ? running.origin : from;
            Color target = origin;
            target.a = 0f;

            while (dt < 1f)
            {
                dt = Mathf.Clamp01(dt + Time.deltaTime / time);
                textComponent.color = Color.Lerp(from, target, Easer.Ease(dt, EaseType.InOut, EaseFunc.Quart));
                yield return null;
            }

            textComponent.text = newText;
            while (dt > 0f)
            {
                dt = Mathf.Clamp01(dt - Time.deltaTime / time);
                textComponent.color = Color.Lerp(origin, target, Easer.Ease(dt, EaseType.InOut, EaseFunc.Quart));
                yield return null;
            }
            _textTransitions.Remove(textComponent);
        }

        #endregion

        #region Text extensions

        /// <summary>
        /// Set selected text color
        /// </summary>
        /// <param name="color">Custom hex or rbga( 255, 150, 0, 255 )</param>
        /// <returns> <color=customColor>s</color>"</returns>
        public static string colorLog(this string s, string color)
        {
            return "<color=" + color + ">" + s + "</color>";
        }


        public static string red(this string s)
        {
            return "<color=red>" + s + "</color>";
        }

        public static string green(this string s)
        {
            return "<color=green>" + s + "</color>";
        }

        public static string blue(this string s)
        {
            return "<color=blue>" + s + "</color>";
        }

        /// <summary>
        /// Color the text with hexa
        /// </summary>
        public static string color(this string s, string hexa)
        {
            // Prepends '#', so hexa is expected without one, which is how hexa() returns it.
            return "<color=#" + hexa + ">" + s + "</color>";
        }


        /// <summary>
        /// Set selected text color
        /// </summary>
        public static string color(this string s, Color c)
        {
            // Uses RGB only, so the colour's alpha is dropped from the tag.
            return "<color=#" + ColorUtility.ToHtmlStringRGB(c) + ">" + s + "</color>";
        }

        /// <summary>
        /// Default color -> hexa
        /// </summary>
        public static string hexa(this Color c)
        {
            return ColorUtility.ToHtmlStringRGB(c);
        }

        #endregion

        #region Toggle

        public static IList<Toggle> GetToggles(this ToggleGroup grp)
        {
            if (_toggleListMember == null)
            {
                // Reflection reaches the private list; the result is cached in the static field so
                // later calls skip the lookup.
                _toggleListMember = typeof(ToggleGroup).GetField("m_Toggles", BindingFlags.NonPublic | BindingFlags.Instance);
                if (_toggleListMember == null)
                {
                    throw new Exception("UnityEngine.UI.ToggleGroup source code must have changed in latest version and is no longer compatible with this version of code.");
                }
            }
            return _toggleListMember.GetValue(grp) as IList<Toggle>;
        }

        public static int Count(this ToggleGroup grp)
        {
            return grp.GetToggles().Count;
        }

        /// <summary>
        /// Get Toggle from grp
        /// </summary>
        public static Toggle Get(this ToggleGroup grp, int index)
        {
            // Indexes the live list, so the index must lie between 0 and Count-1.
            return grp.GetToggles()[index];
        }
        #endregion

    }
}
