/*
 * Animates one float property, named by materialValueName, toward tMax, or back toward tMin, over
 * time seconds after the sum of delay and the call's own delay. LaunchAnimation and
 * ReverseAnimation both stop running coroutines before starting Animate, so only the latest call
 * drives the value. The value can go to an asset material, a renderer's per-instance materials and
 * a renderer's shared materials, in any combination. The starting value is read from the current
 * one, so an interrupted run continues from where it stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SylaLio
{
    public class PlayMaterialValue : MoreBehaviour {
        [Tooltip("change a shared materials from the assets")]
        public Material material;
        [Tooltip("use a renderer to change its instanced materials")]
        public Renderer renderer;
        [Tooltip("use a renderer to change its shared materials")]
        public Renderer sharedRenderer;
        [Tooltip("positive value will select only one material")]
        public int materialIndex = -1;
        public string materialValueName = "_decoil";
        public float time = 1f;
        public float delay = 0f;
        public float tMin = 0f;
        public float tMax = 1f;

        public void LaunchAnimation(float _delay) {
            // StartCoroutine cannot run on an inactive GameObject, so calls made then are ignored.
            if (!gameObject.activeInHierarchy) return;
            StopAllCoroutines();
            if (!string.IsNullOrWhiteSpace(materialValueName))
                StartCoroutine(Animate(false, _delay));
        }

        public void ReverseAnimation(float _delay) {
            if (!gameObject.activeInHierarchy) return;
            StopAllCoroutines();
            if (!string.IsNullOrWhiteSpace(materialValueName))
                StartCoroutine(Animate(true, _delay));
        }


        IEnumerator Animate(bool reversed = false, float _delay = 0f) {

            // Both delays are added; for example, delay 0.5 with _delay 0.2 waits 0.7 s. With a
            // zero total nothing is yielded, so the first step runs at once.
            if (delay + _delay > 0) {
                yield return new WaitForSeconds(_delay + delay);
            }
            float dt = 0f;
            
            // Later sources override earlier ones, so the start comes from sharedRenderer if set,
            // else renderer, else material, else the default end. A negative materialIndex reads
            // slot 0.
            float v0 = reversed ? tMax : tMin;
            if (material)
                v0 = material.GetFloat(materialValueName);
            if (renderer)
                v0 = renderer.materials[materialIndex >= 0 ? maths.loop(materialIndex, renderer.materials.Length) : 0].GetFloat(materialValueName);
            if (sharedRenderer)
                v0 = sharedRenderer.sharedMaterials[materialIndex >= 0 ? maths.loop(materialIndex, sharedRenderer.sharedMaterials.Length) : 0].GetFloat(materialValueName);

            // A start outside the open range (tMin, tMax) restarts from the default end. With tMin
            // 0 and tMax 1, launching at 0.4 runs from 0.4 to 1, launching at 1 restarts from 0 to
            // 1, and reversing at 0 restarts from 1 to 0.
            if (v0 <= tMin || v0 >= tMax)
                v0 = reversed ? tMax : tMin;
            
            while (dt < 1f) {
                // dt reaches 1 after time seconds whatever the start value, so a partial run takes
                // as long as a full one. A time of 0 makes the step infinite, which Clamp01 turns
                // into 1, finishing in one frame.
                dt = Mathf.Clamp01(dt + Time.deltaTime/time);

                float v = Mathf.Lerp(v0, reversed ? tMin : tMax, dt);
                if (material)
                    material.SetFloat(materialValueName, v);

                // Renderer.materials gives per-renderer instances, leaving other users of the
                // material untouched. A negative materialIndex writes every slot, while reading
                // used slot 0.
                if (renderer)
                    if (materialIndex >= 0)
                        renderer.materials[maths.loop(materialIndex, renderer.materials.Length)].SetFloat(materialValueName, v);
                    else
                        foreach (var m in renderer.materials)
                            m.SetFloat(materialValueName, v);
                // Shared materials are the assets themselves, so every renderer using them sees
                // the change.
                if (sharedRenderer)
                    if (materialIndex >= 0)
                        sharedRenderer.sharedMaterials[maths.loop(materialIndex, sharedRenderer.sharedMaterials.Length)].SetFloat(materialValueName, v);
                    else
                        foreach (var m in sharedRenderer.sharedMaterials)
                            m.SetFloat(materialValueName, v);

                yield return null;
            }
        }

    }
}
