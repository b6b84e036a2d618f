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
            Color[] startFill,
            Color[] endFill,
            float time,
            float delay,
            bool ease,
            bool ignoreTimeScale,
            bool alphaOnly = false
        )
        {
            this.t = -delay / time;
            this.materials = r.materials;
            this.startColors = startFill;
            this.endColors = endFill;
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
            Color startFill,
            Color endFill,
            float time,
            float delay,
            bool ease,
            bool ignoreTimeScale,
            bool alphaOnly = false
        )
        {
            this.t = -delay / time;
            this.startColor = startFill;
            this.endColor = endFill;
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
            this.t = -delay / time;
            this.startFill = startFill;
            this.endFill = endFill;
            this.time = time;
            this.ease = ease;
            this.ignoreTimeScale = ignoreTimeScale;
        }
    }
}
