/*
 * Drives float properties of a material from curves over a repeating time loop. OnEnable can clone
 * the material onto copyTo. It picks a random phase and loop length, and it sets the randomized
 * and fixed parameters once. After that, Update evaluates each curve element every frame, edit
 * mode included, at the current position in the loop.
 */
using UnityEngine;

namespace SylaLio
{
    [ExecuteInEditMode]
    public class ShaderAnimationCurve : MoreBehaviour
    {
        float deltaAdd;
        public float timeLoop = 2;
        public Vector2 timeLoopRange = new Vector2(1.5f, 2f);
        public bool randomizeTime = true;
        public Material material;
        public Renderer copyTo;
        public ShaderCurveElement[] elements;
        public ShaderRandomElement[] randomize;
        public ShaderElement[] parameters;
        Material copy;
        private void OnEnable()
        {
            if (copyTo != null && material != null)
            {
                // The clone is made once; on a later enable, material already equals copy, so it
                // is reused instead of cloned again.
                if (material != copy) material = copy = new Material(material);
                copyTo.sharedMaterial = material;
            }
            if (randomizeTime)
            {
                deltaAdd = Random.Range(0f, 1f);
                timeLoop = Random.Range(timeLoopRange.x, timeLoopRange.y);
            }
            else
            {
                deltaAdd = 0;
            }

            foreach (var el in randomize)
            {
                if (el.curve != null && el.curve.keys != null && el.curve.keys.Length > 0)
                {
                    // With a curve, a uniform random pick is reshaped by the curve before it is
                    // mapped into the range: range (2, 6) and a curve value of 0.25 give 3.
                    material.SetFloat(el.parameter, el.range.x + (el.range.y - el.range.x) * el.curve.Evaluate(Random.Range(0f, 1f)));
                }
                else
                {
                    material.SetFloat(el.parameter, Random.Range(el.range.x, el.range.y));
                }
            }
            foreach (var el in parameters)
            {
                material.SetFloat(el.parameter, el.value);
            }
        }
        private void Update()
        {
            // With timeLoop 2, deltaAdd 0.3 and time 5, delta is 2.8, which wraps to 0.8.
            float delta = (Time.time / timeLoop) + deltaAdd;
            delta = Mathf.Repeat(delta, 1f);
            foreach (var el in elements)
            {
                material.SetFloat(el.parameter, el.curve.Evaluate(delta));
            }
        }

    }
}
