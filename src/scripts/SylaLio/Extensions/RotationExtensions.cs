using System.Collections;
using UnityEngine;

namespace SylaLio
{
    /// <summary>
    /// Conversions between angles and vectors, plus eased rotations. Every conversion defers to
    /// utils, so the angle convention is whatever utils uses.
    /// </summary>
    public static class RotationExtensions
    {
        #region vector to angle

        /// <summary>
        /// Get angle ( X = 0 Y = 0 returns 0 )
        /// </summary>
        /// <param name="v">The vector for get the angle</param>
        /// <returns>Angle corresponding to vector</returns>
        public static float ToAngle(this Vector2 v)
        {
            // A zero vector normalizes to zero in Unity, so utils receives (0,0) for it.
            return utils.Vector2ToDegree(v.normalized, true, true);
        }

        /// <summary>
        /// Get angle ( X = 0 Y = 0 returns 0 )
        /// </summary>
        /// <param name="v">The vector for get the angle</param>
        /// <returns>Angle corresponding to vector</returns>
        public static float ToAngle(this Vector3 v)
        {
            // Drops height so the angle is measured in the XZ plane. Y must be zeroed before
            // normalizing, or a tilted vector would reach utils shorter than 1. A purely vertical
            // vector becomes zero.
            v.y = 0;
            v = v.normalized;
            // World Z becomes the 2D Y.
            return utils.Vector2ToDegree(new Vector2(v.x, v.z), true, true);
        }

        /// <summary>
        /// Get angle on plane ( X = 0 Y = 0 returns 0 )
        /// </summary>
        /// <param name="v">The vector for get the angle</param>
        /// <param name="axe">On which plane</param>
        /// <returns>Angle corresponding to vector</returns>
        public static float ToAngle(this Vector3 v, DirectionAxis axe)
        {
            return utils.Vector3ToDegree(v.normalized, axe);
        }

        #endregion

        #region Angle To Vector
        /// <summary>
        /// Angle to Vector with radius : 1
        /// </summary>
        /// <returns>Vector normalized</returns>
        public static Vector2 ToVectorRot(this float angle)
        {
            return utils.degreeToVector2(angle, true, true);
        }

        /// <summary>
        /// Angle to Vector with radius : size
        /// </summary>
        /// <returns>radius-bounded Vector</returns>
        public static Vector2 ToVectorRot(this float angle, float size)
        {
            return utils.degreeToVector2(angle, true, true) * size;
        }

        /// <summary>
        /// Angle to Vector with radius : 1 on plane
        /// </summary>
        /// <returns>Vector normalized</returns>
        public static Vector3 ToVectorRot(this float angle, DirectionAxis axe)
        {
            return utils.degreeToVector3(angle, axe);
        }

        /// <summary>
        /// Angle to Vector with radius : ovoid
        /// </summary>
        /// <param name="ovoid">Ovoid size of angled circle</param>
        /// <param name="ovoidAngle">Rotation of ovoid</param>
        /// <returns>Vector bounded in ovoid</returns>
        public static Vector2 ToOvoidVectorRot(this float angle, Vector2 ovoid, float ovoidAngle = 0)
        {
            // Exact float compare: only 0 skips the rotated frame. Otherwise the unit vector is
            // rotated by ovoidAngle, scaled per axis by ovoid, then rotated back. The Vector3
            // casts exist because Quaternion only multiplies Vector3; z is dropped afterwards.
            return ovoidAngle == 0
                ? utils.degreeToVector2(angle, true, true) * ovoid
                : (Vector2)(Quaternion.Euler(0, 0, -ovoidAngle) * (Vector3)((Vector2)(Quaternion.Euler(0, 0, ovoidAngle) * (Vector3)utils.degreeToVector2(angle, true, true)) * ovoid));
        }


        /// <summary>
        /// Angle to Vector with radius : ovoid
        /// </summary>
        /// <param name="ovoid">Ovoid size of angled circle</param>
        /// <param name="ovoidAngle">Rotation of ovoid</param>
        /// <returns>Vector bounded in ovoid</returns>
        public static Vector2 ToOvoidVectorRot(this float angle, Vector2 ovoid, float size, float ovoidAngle = 0)
        {
            // Size is a scalar, so applying it before or after the ovoid scaling gives the same
            // result on both paths.
            return ovoidAngle == 0
                ? utils.degreeToVector2(angle, true, true) * ovoid * size
                : (Vector2)(Quaternion.Euler(0, 0, -ovoidAngle) * (Vector3)((Vector2)(Quaternion.Euler(0, 0, ovoidAngle) * (Vector3)utils.degreeToVector2(angle, true, true) * size) * ovoid));
        }
        #endregion

        #region Easing

        /// <summary>
        /// Rotate to given rotation
        /// </summary>
        /// <param name="localRot">The local euler angle to go</param>
        /// <param name="time">For how long</param>
        /// <param name="delay">Delayed</param>
        /// <param name="type">Which more</param>
        /// <param name="func">Which curve</param>
        public static void ReRot(this Transform transform, Vector3 localRot, float time = .5f, float delay = 0f, EaseType type = EaseType.InOut, EaseFunc func = EaseFunc.Quard)
        {
            // The coroutine runs on the object's own MonoBehaviour when there is one, so it dies
            // with that component. Otherwise it runs on the shared handler.
            if (transform.GetComponent<MonoBehaviour>())
            {
                transform.GetComponent<MonoBehaviour>().StopCoroutine("LerpRot");
                transform.GetComponent<MonoBehaviour>().StartCoroutine(LerpRot(transform, localRot, time, delay, type, func));
            }
            else
            {
                Singleton<SingletonCoroutineHandler>.Instance.StartCoroutine(LerpRot(transform, localRot, time, delay, type, func));
            }
        }

        /// <summary>
        /// Local rotate to given rotation
        /// </summary>
        /// <param name="localRot">The local rotation to lerp to</param>
        /// <param name="time">For how long</param>
        /// <param name="delay">Delayed</param>
        /// <param name="type">Which more</param>
        /// <param name="func">Which curve</param>
        public static void ReRotLocal(this Transform transform, Vector3 localRot, float time = .5f, float delay = 0f, EaseType type = EaseType.InOut, EaseFunc func = EaseFunc.Quard)
        {
            if (transform.GetComponent<MonoBehaviour>())
            {
                transform.GetComponent<MonoBehaviour>().StopCoroutine("LerpRotLocal");
                transform.GetComponent<MonoBehaviour>().StartCoroutine(LerpRotLocal(transform, localRot, time, delay, type, func));
            }
            else
            {
                Singleton<SingletonCoroutineHandler>.Instance.StartCoroutine(LerpRotLocal(transform, localRot, time, delay, type, func));
            }
        }


        /// <summary>
        /// Origin is read after the delay, so changes made during the delay become the start point.
        /// Slerp always starts from that captured origin, so progress depends only on dt.
        /// Quaternion.Slerp clamps t to [0,1], flattening easing overshoot.
        /// </summary>
        public static IEnumerator LerpRot(Transform transform, Vector3 Rot, float time = .5f, float delay = 0f, EaseType type = EaseType.InOut, EaseFunc func = EaseFunc.Quard)
        {
            if (delay > 0) yield return new WaitForSeconds(delay);

            float dt = 0f;
            Quaternion origin = transform.rotation;
            Quaternion target = Quaternion.Euler(Rot);
            while (dt < 1f)
            {
                // Uses scaled time, so timeScale 0 pauses the rotation. Example: time .5 at 60 fps
                // adds about 0.033 per frame, about 30 frames. Time 0 gives infinity, clamped to
                // 1, finishing in one frame. A negative time keeps dt at 0.
                dt = Mathf.Clamp01(dt + Time.deltaTime / time);
                transform.rotation = Quaternion.Slerp(origin, target, Easer.Ease(dt, type, func));
                yield return null;
            }
        }

        /// <summary>
        /// Same as LerpRot but on localRotation, so parent rotation is left out.
        /// </summary>
        public static IEnumerator LerpRotLocal(Transform transform, Vector3 localRot, float time = .5f, float delay = 0f, EaseType type = EaseType.InOut, EaseFunc func = EaseFunc.Quard)
        {
            if (delay > 0) yield return new WaitForSeconds(delay);

            float dt = 0f;
            Quaternion origin = transform.localRotation;
            Quaternion target = Quaternion.Euler(localRot);
            while (dt < 1f)
            {
                dt = Mathf.Clamp01(dt + Time.deltaTime / time);
                transform.localRotation = Quaternion.Slerp(origin, target, Easer.Ease(dt, type, func));
                yield return null;
            }
        }
        #endregion
    }
}
