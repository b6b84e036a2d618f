/*
 * Three serializable records that pair a shader parameter name with a value: a fixed float, an
 * AnimationCurve, or a Vector2 range with a curve.
 */
using System;
using UnityEngine;

namespace SylaLio
{
    [Serializable]
    public struct ShaderCurveElement
    {
        public string parameter;
        public AnimationCurve curve;
    }

    [Serializable]
    public struct ShaderRandomElement
    {
        public string parameter;
        public Vector2 range;
        public AnimationCurve curve;
    }

    [Serializable]
    public struct ShaderElement
    {
        public string parameter;
        public float value;
    }
}
