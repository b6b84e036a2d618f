/*
 * Animates a Transform's localScale over time with eased coroutines. ReScale, Bump and
 * BumpSqueezed each pick a host for the coroutine: the transform's own MonoBehaviour if it has
 * one, otherwise the shared SingletonCoroutineHandler. They then start ReScaleLocal or Squeeze.
 * Both coroutines wait out the delay and only then read the starting scale. Each frame they step a
 * 0..1 progress by Time.deltaTime / time, pass it through Easer.Ease and lerp the scale. The two
 * Bump variants first force localScale to one, so every bump starts from the same base.
 */
using System.Collections;
using UnityEngine;
namespace SylaLio
{
    public static class ScaleExtensions
    {
        #region Easing

        /// <summary>
        /// Rescale to localScale
        /// </summary>
        /// <param name="localScale">The localScale to lerp to</param>
        /// <param name="time">For how long</param>
        /// <param name="delay">Delayed</param>
        /// <param name="type">Which more</param>
        /// <param name="func">Which curve</param>
        public static void ReScale(this Transform transform, Vector3 localScale, float time = 0.15f, float delay = 0f, EaseType type = EaseType.InOut, EaseFunc func = EaseFunc.Quard)
        {
            // A coroutine started on the transform's MonoBehaviour is tied to that component; with
            // none, the singleton handler hosts it instead. No earlier rescale is stopped here, so
            // overlapping calls each keep writing localScale every frame.
            if (transform.GetComponent<MonoBehaviour>())
                transform.GetComponent<MonoBehaviour>().StartCoroutine(ReScaleLocal(transform, localScale, time, delay, type, func));
            else
                Singleton<SingletonCoroutineHandler>.Instance.StartCoroutine(ReScaleLocal(transform, localScale, time, delay, type, func));
        }

        /// <summary>
        /// Rescale to localScale then go back lossyScale = localScale
        /// </summary>
        /// <param name="bonusScale">The bonus localScale to lerp to</param>
        /// <param name="time">For how long</param>
        /// <param name="delay">Delayed</param>
        /// <param name="type">Which more</param>
        /// <param name="func">Which curve</param>
        public static void Bump(this Transform transform, Vector3 bonusScale, float time = 0.15f, float delay = 0f, EaseType type = EaseType.Cloche, EaseFunc func = EaseFunc.Quard)
        {
            // Forcing the unit scale before starting makes ReScaleLocal's origin one rather than
            // whatever scale an earlier bump left, unless something changes it during the delay.
            transform.localScale = Vector3.one;
            if (transform.GetComponent<MonoBehaviour>())
                transform.GetComponent<MonoBehaviour>().StartCoroutine(ReScaleLocal(transform, bonusScale, time, delay, type, func));
            else
                Singleton<SingletonCoroutineHandler>.Instance.StartCoroutine(ReScaleLocal(transform, bonusScale, time, delay, type, func));
        }

        /// <summary>
        /// Rescale to squeeze in y ratio, then lerp back to baseScale
        /// </summary>
        /// <param name="time">For how long</param>
        /// <param name="delay">Delayed</param>
        /// <param name="type">Which more</param>
        /// <param name="func">Which curv</param>
        public static void BumpSqueezed(this Transform transform, float squeeze, float squeezeRatio = .5f, float time = 0.15f, float delay = 0f, EaseFunc func = EaseFunc.Quard, EaseType type = EaseType.Cloche)
        {
            // Takes func before type, the reverse of Squeeze's parameter order, and forwards them
            // in Squeeze's order.
            transform.localScale = Vector3.one;
            if (transform.GetComponent<MonoBehaviour>())
                transform.GetComponent<MonoBehaviour>().StartCoroutine(Squeeze(transform, squeeze, squeezeRatio, time, delay, type, func));
            else
                Singleton<SingletonCoroutineHandler>.Instance.StartCoroutine(Squeeze(transform, squeeze, squeezeRatio, time, delay, type, func));
        }

        public static IEnumerator ReScaleLocal(Transform transform, Vector3 localScale, float time = 0.15f, float delay = 0f, EaseType type = EaseType.InOut, EaseFunc func = EaseFunc.Quard)
        {
            if (delay > 0) yield return new WaitForSeconds(delay);

            float dt = 0f;
            // Read after the delay so the lerp starts from the scale actually present when the
            // animation begins.
            Vector3 origin = transform.localScale;
            while (dt < 1f)
            {
                // Clamping makes the final frame land on progress 1 exactly; with time 0.15 at 60
                // frames per second each step adds about 0.11, so the loop takes about nine
                // frames.
                dt = Mathf.Clamp01(dt + Time.deltaTime / time);
                transform.localScale = Vector3.Lerp(origin, localScale, Easer.Ease(dt, type, func));
                yield return null;
            }
        }

        public static IEnumerator Squeeze(Transform transform, float squeeze, float squeezeRatio = .5f, float time = 0.15f, float delay = 0f, EaseType type = EaseType.InOut, EaseFunc func = EaseFunc.Quard)
        {
            if (delay > 0) yield return new WaitForSeconds(delay);

            float dt = 0f;
            Vector3 origin = transform.localScale;
            // Y grows by squeeze while X and Z shrink by squeeze times squeezeRatio; for squeeze
            // 0.2, ratio 0.5 and origin (1,1,1) the target is (0.9, 1.2, 0.9).
            Vector3 diff = new Vector3(-squeeze * squeezeRatio, squeeze, -squeeze * squeezeRatio);
            Vector3 target = origin + diff;
            while (dt < 1f)
            {
                dt = Mathf.Clamp01(dt + Time.deltaTime / time);
                transform.localScale = Vector3.Lerp(origin, target, Easer.Ease(dt, type, func));
                yield return null;
            }
        }
        #endregion

    }
}
