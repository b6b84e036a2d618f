/*
 * Each LateUpdate publishes global shader floats: scaled and unscaled time multiplied by
 * timeSpeed, plus three shapes of one sine wave at premFrequency cycles per scaled, speed-adjusted
 * second.
 */
using UnityEngine;


namespace SylaLio
{
    [ExecuteInEditMode]
    public class ShaderControl : MoreBehaviour
    {

        public float timeSpeed = 1;
        public float premFrequency = 4;

        private void LateUpdate()
        {
            Shader.SetGlobalFloat("iTime", Time.time * timeSpeed);
            Shader.SetGlobalFloat("uTime", Time.unscaledTime * timeSpeed);
            Shader.SetGlobalFloat("prem1", Mathf.Sin(Time.time * timeSpeed * Mathf.PI * 2 * premFrequency));
            // prem2 remaps the sine from the range -1..1 to 0..1.
            Shader.SetGlobalFloat("prem2", (Mathf.Sin(Time.time * timeSpeed * Mathf.PI * 2 * premFrequency) / 2) + 0.5f);
            Shader.SetGlobalFloat("prem3", maths.Clamp01(Mathf.SmoothStep(-0.5f, .5f, Mathf.Sin(Time.time * timeSpeed * Mathf.PI * 2 * premFrequency))));

        }

    }

}
