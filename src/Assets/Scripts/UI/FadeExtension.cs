/*
 * Three serializable records hold the state of a timed fade. One covers a renderer's materials
 * with start and end colour arrays, one a single colour, and one a fill amount. Each stores
 * duration, ease and time-scale flags, and a progress t that begins at minus the delay divided by
 * the duration.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
namespace SylaLio.Fade
{
    [Serializable]
    public class fadinRenderer
    {
        public Material[] materials;
        public Color[] startColors, endColors;
        public float t = 0,
            time = 1;
        public bool ease = true,
            ignoreTimeScale,
            alphaOnly;
        public fadinRenderer(
            Renderer r,
            Color[] startColors,
            Color[] endColors,
            float time,
            float delay,
            bool ease,
            bool ignoreTimeScale,
            bool alphaOnly = false
        )
        {
            // The delay is measured in durations: delay 0.5 with time 2 gives t = -0.25.
            this.t = -delay / time;
            // Renderer.materials returns the renderer's own material instances, so colour changes
            // stay on this renderer.
            this.materials = r.materials;
            this.startColors = startColors;
            this.endColors = endColors;
            this.time = time;
            this.ease = ease;
            this.ignoreTimeScale = ignoreTimeScale;
            this.alphaOnly = alphaOnly;
        }
    }

    [Serializable]
    public class fadinGraphic
    {
        public Color startColor,
            endColor;
        public float t = 0,
            time = 1;
        public bool ease = true,
            ignoreTimeScale,
            alphaOnly;
        public fadinGraphic(
            Color startColor,
            Color endColor,
            float time,
            float delay,
            bool ease,
            bool ignoreTimeScale,
            bool alphaOnly = false
        )
        {
            // Same delay scaling as fadinRenderer, e.g. delay 1 and time 0.5 give t = -2.
            this.t = -delay / time;
            this.startColor = startColor;
            this.endColor = endColor;
            this.time = time;
            this.ease = ease;
            this.ignoreTimeScale = ignoreTimeScale;
            this.alphaOnly = alphaOnly;
        }
    }
    [Serializable]
    public class fill
    {
        public float t = 0,
            time = 1;
        public float startFill,
            endFill;
        public bool ease = true,
            ignoreTimeScale;

        public fill(
            float startFill,
            float endFill,
            float time,
            float delay,
            bool ease,
            bool ignoreTimeScale
        )
        {
            // The delay is scaled by the duration here too, so t reaches 0 after the delay if it
            // advances by delta time divided by time.
            this.t = -delay / time;
            this.startFill = startFill;
            this.endFill = endFill;
            this.time = time;
            this.ease = ease;
            this.ignoreTimeScale = ignoreTimeScale;
        }
    }
}
