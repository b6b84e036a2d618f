/*
 * Moves a Transform toward a target position, in world or local space, by handing the request to
 * the TransformManager singleton, which does the animating. Overloads that take ease before delay
 * only reorder their arguments and call the overload that takes delay before ease. Overloads
 * without an axis mask pass Vector3Bool.tru.
 */
using SylaLio.Transforms;
using UnityEngine;

namespace SylaLio
{
    public static class TransformLink
    {
        public static void LMoveTo(this Transform tr, Vector3 target, float time, bool ease, float delay = 0, bool ignoreTimeScale = false)
        {
            // With the mask inserted, the arguments time, delay and ease match the overload whose
            // parameters run in that order, so this call resolves there and does not recurse.
            tr.LMoveTo(target, Vector3Bool.tru, time, delay, ease, ignoreTimeScale);
        }

        public static void LMoveTo(this Transform tr, Vector3 target, Vector3Bool axises, float time, bool ease, float delay = 0, bool ignoreTimeScale = false)
        {
            // Same parameter types, but passed in time, delay, ease order, so this picks the
            // overload below rather than calling itself.
            tr.LMoveTo(target, axises, time, delay, ease, ignoreTimeScale);
        }

        public static void LMoveTo(this Transform tr, Vector3 target, Vector3Bool axises, float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        {
            Singleton<TransformManager>.Instance.MoveTo(tr, target, axises, time, delay, ease, ignoreTimeScale);
        }

        /// <summary>
        /// Change le transform vers la cible
        /// </summary>
        public static void LMoveTo(this Transform tr, Vector3 target, float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        {
            Singleton<TransformManager>.Instance.MoveTo(tr, target, Vector3Bool.tru, time, delay, ease, ignoreTimeScale);
        }


        /// <summary>
        /// Change le transform vers la cible en local
        /// </summary>
        public static void LMoveToLocal(this Transform tr, Vector3 target, float time, bool ease, float delay = 0, bool ignoreTimeScale = false)
        {
            // Resolves to the local overload that takes an axis mask followed by time, delay and
            // ease.
            tr.LMoveToLocal(target, Vector3Bool.tru, time, delay, ease, ignoreTimeScale);
        }

        public static void LMoveToLocal(this Transform tr, Vector3 target, Vector3Bool axises, float time, bool ease, float delay = 0, bool ignoreTimeScale = false)
        {
            // Reordered to time, delay, ease, which selects the overload that calls MoveToLocal
            // rather than this one.
            tr.LMoveToLocal(target, axises, time, delay, ease, ignoreTimeScale);
        }

        public static void LMoveToLocal(this Transform tr, Vector3 target, float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        {
            Singleton<TransformManager>.Instance.MoveToLocal(tr, target, Vector3Bool.tru, time, delay, ease, ignoreTimeScale);
        }

        public static void LMoveToLocal(this Transform tr, Vector3 target, Vector3Bool axises, float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        {
            Singleton<TransformManager>.Instance.MoveToLocal(tr, target, axises, time, delay, ease, ignoreTimeScale);
        }
    }
}
