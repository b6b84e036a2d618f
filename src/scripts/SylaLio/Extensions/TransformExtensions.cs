using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SylaLio
{

    /// <summary>
    /// Conversions below go through the parent, so their results are in the same space as
    /// localPosition and localRotation.
    /// </summary>
    public static class TransformExtensions
    {
        #region Vector3


        /// <summary>
        /// transform.forward
        /// </summary>
        public static Vector3 forward(this MonoBehaviour mb)
        {
            // Shortcuts read the MonoBehaviour's transform on every call; nothing is cached.
            return mb.transform.forward;
        }


        /// <summary>
        /// -transform.forward
        /// </summary>
        public static Vector3 backward(this MonoBehaviour mb)
        {
            // Transform has no backward property, so the forward axis is negated; left and down
            // below work the same way.
            return -mb.transform.forward;
        }


        /// <summary>
        /// transform.right
        /// </summary>
        public static Vector3 right(this MonoBehaviour mb)
        {
            return mb.transform.right;
        }


        /// <summary>
        /// -transform.right
        /// </summary>
        public static Vector3 left(this MonoBehaviour mb)
        {
            return -mb.transform.right;
        }

        /// <summary>
        /// transform.up
        /// </summary>
        public static Vector3 up(this MonoBehaviour mb)
        {
            return mb.transform.up;
        }


        /// <summary>
        /// -transform.up
        /// </summary>
        public static Vector3 down(this MonoBehaviour mb)
        {
            return -mb.transform.up;
        }
        #endregion

        #region LocalVector3

        /// <summary>
        /// transform.forward in local space
        /// </summary>
        public static Vector3 forwardLocal(this MonoBehaviour mb)
        {
            // Forward expressed in the parent's space, which equals localRotation *
            // Vector3.forward. With no parent it is the world forward.
            return mb.ToLocalDirection(mb.transform.forward);
        }


        /// <summary>
        /// -transform.forward in local space
        /// </summary>
        public static Vector3 backwardLocal(this MonoBehaviour mb)
        {
            return mb.ToLocalDirection(-mb.transform.forward);
        }


        /// <summary>
        /// transform.right in local space
        /// </summary>
        public static Vector3 rightLocal(this MonoBehaviour mb)
        {
            return mb.ToLocalDirection(mb.transform.right);
        }


        /// <summary>
        /// -transform.right in local space
        /// </summary>
        public static Vector3 leftLocal(this MonoBehaviour mb)
        {
            return mb.ToLocalDirection(-mb.transform.right);
        }

        /// <summary>
        /// transform.up in local space
        /// </summary>
        public static Vector3 upLocal(this MonoBehaviour mb)
        {
            return mb.ToLocalDirection(mb.transform.up);
        }


        /// <summary>
        /// -transform.up in local space
        /// </summary>
        public static Vector3 downLocal(this MonoBehaviour mb)
        {
            return mb.ToLocalDirection(-mb.transform.up);
        }
        #endregion

        #region LocalTransformations

        /// <summary>
        /// From world/absolute space to local space : point
        /// </summary>
        public static Vector3 ToLocalPoint(this Transform transform, Vector3 point)
        {
            // An unparented object's local space is world space, so the input comes back
            // unchanged. The same rule applies to every conversion below.
            if (transform.parent == null) return point;
            return transform.parent.InverseTransformPoint(point);
        }

        /// <summary>
        /// From world/absolute space to local space : point
        /// </summary>
        public static Vector3 ToLocalPoint(this MonoBehaviour mb, Vector3 point)
        {
            return mb.transform.ToLocalPoint(point);
        }

        /// <summary>
        /// From world/absolute space to local space : direction
        /// </summary>
        public static Vector3 ToLocalDirection(this Transform transform, Vector3 direction)
        {
            // Direction conversion applies rotation only; position and scale are ignored, so
            // length is preserved.
            if (transform.parent == null) return direction;
            return transform.parent.InverseTransformDirection(direction);
        }

        /// <summary>
        /// From world/absolute space to local space : direction
        /// </summary>
        public static Vector3 ToLocalDirection(this MonoBehaviour mb, Vector3 direction)
        {
            return mb.transform.ToLocalDirection(direction);
        }

        /// <summary>
        /// From world/absolute space to local space : vector
        /// </summary>
        public static Vector3 ToLocalVector(this Transform transform, Vector3 vector)
        {
            // Vector conversion applies rotation and scale but ignores position: under an
            // unrotated parent scaled by 2, world (2,0,0) becomes (1,0,0).
            if (transform.parent == null) return vector;
            return transform.parent.InverseTransformVector(vector);
        }

        /// <summary>
        /// From world/absolute space to local space : vector
        /// </summary>
        public static Vector3 ToLocalVector(this MonoBehaviour mb, Vector3 vector)
        {
            return mb.transform.ToLocalVector(vector);
        }

        /// <summary>
        /// From local space to world/absolute space : point
        /// </summary>
        public static Vector3 ToWorldPoint(this Transform transform, Vector3 point)
        {
            // Inverse of ToLocalPoint: under an unrotated, unscaled parent at (1,0,0), local
            // (0,2,0) maps to world (1,2,0).
            if (transform.parent == null) return point;
            return transform.parent.TransformPoint(point);
        }

        /// <summary>
        /// From local space to world/absolute space : point
        /// </summary>
        public static Vector3 ToWorldPoint(this MonoBehaviour mb, Vector3 point)
        {
            return mb.transform.ToWorldPoint(point);
        }

        /// <summary>
        /// From local space to world/absolute space : direction
        /// </summary>
        public static Vector3 ToWorldDirection(this Transform transform, Vector3 direction)
        {
            if (transform.parent == null) return direction;
            // Rotation only, so a unit direction stays unit length.
            return transform.parent.TransformDirection(direction);
        }

        /// <summary>
        /// From local space to world/absolute space : direction
        /// </summary>
        public static Vector3 ToWorldDirection(this MonoBehaviour mb, Vector3 direction)
        {
            return mb.transform.ToWorldDirection(direction);
        }

        /// <summary>
        /// From local space to world/absolute space : vector
        /// </summary>
        public static Vector3 ToWorldVector(this Transform transform, Vector3 vector)
        {
            if (transform.parent == null) return vector;
            // Rotation and scale apply: under an unrotated parent scaled by 2, local (1,0,0)
            // becomes (2,0,0).
            return transform.parent.TransformVector(vector);
        }

        /// <summary>
        /// From local space to world/absolute space : vector
        /// </summary>
        public static Vector3 ToWorldVector(this MonoBehaviour mb, Vector3 vector)
        {
            return mb.transform.ToWorldVector(vector);
        }

        /// <summary>
        /// Looks at, but only on x and z plane
        /// </summary>
        public static void LookHorizontal(this Transform transform, Transform target)
        {
            transform.LookHorizontal(target.position);
        }

        /// <summary>
        /// Looks at, but only on x and z plane
        /// </summary>
        public static void LookHorizontal(this Transform transform, Vector3 target)
        {
            // Flattening the target to this object's height keeps the heading on the horizontal
            // plane.
            target.y = transform.position.y;

            float angle = Vector.DirectionTo(transform.position, target).normalized.ToAngle();
            // Only the y euler angle changes; any existing x and z tilt is kept.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, angle, transform.eulerAngles.z);
        }

        /// <summary>
        /// Reset position, localRotation and localScale
        /// </summary>
        public static void ResetTransformation(this Transform transform)
        {
            // Position is reset in world space while rotation and scale are reset locally, so a
            // parented object lands at the world origin, not on its parent.
            transform.position = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = new Vector3(1, 1, 1);
        }

        /// <summary>
        /// Reset position
        /// </summary>
        public static void ResetPosition(this Transform transform)
        {
            transform.position = Vector3.zero;
        }

        /// <summary>
        /// Reset localRotation
        /// </summary>
        public static void ResetRotation(this Transform transform)
        {
            transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// Reset localScale
        /// </summary>
        public static void ResetScale(this Transform transform)
        {
            // Local scale; the world scale still includes the parents' scale.
            transform.localScale = new Vector3(1, 1, 1);
        }

        /// <summary>
        /// Convert Transform to RectTransform
        /// </summary>
        public static RectTransform ToRect(this Transform transform)
        {
            // Throws InvalidCastException when the object carries a plain Transform instead of a
            // RectTransform.
            return (RectTransform)transform;
        }

        public static RectTransform ToRect(this MonoBehaviour mb)
        {
            return mb.transform.ToRect();
        }

        public static void CopyTransform(this Transform transform, Transform target, bool copyLocalScale = false)
        {
            // Copies world position and rotation. Scale is copied as localScale, so world sizes
            // match only when both parents have the same scale.
            transform.SetPositionAndRotation(target.position, target.rotation);
            if (copyLocalScale) transform.localScale = target.localScale;
        }

        public static void CopyTransformLocal(this Transform transform, Transform target, bool copyLocalScale = false)
        {
            // All values are local, so the pose matches the target's only when both share the same
            // parent space.
            transform.localPosition = target.localPosition;
            transform.localEulerAngles = target.localEulerAngles;
            if (copyLocalScale) transform.localScale = target.localScale;
        }
        #endregion

        #region Set X, Y, Z


        /// <summary>
        /// Set Scale with fixed value
        /// </summary>
        public static void SetScale(this Transform t, float scale)
        {
            // Uniform: SetScale(2) gives (2,2,2).
            t.localScale = scale * Vector3.one;
        }


        /// <summary>
        /// Set Scale with Vector3Bool
        /// </summary>
        public static void SetScale(this Transform t, Vector3 vector, Vector3Bool b)
        {
            // Only axes flagged in b change. Example: b (true,false,false) and vector (3,9,9) on
            // scale (1,1,1) gives (3,1,1).
            t.localScale = new Vector3(
                b.x ? vector.x : t.localScale.x,
                b.y ? vector.y : t.localScale.y,
                b.z ? vector.z : t.localScale.z);
        }


        /// <summary>
        /// Set Scale with Vector3Bool in fixed value
        /// </summary>
        public static void SetScale(this Transform t, float scale, Vector3Bool b)
        {
            t.localScale = new Vector3(
                b.x ? scale : t.localScale.x,
                b.y ? scale : t.localScale.y,
                b.z ? scale : t.localScale.z);
        }

        /// <summary>
        /// Set position with Vector3Bool
        /// </summary>
        public static void SetPosition(this Transform t, Vector3 vector, Vector3Bool b, bool local = false)
        {
            // local picks localPosition, otherwise world position; unflagged axes keep their value
            // in the chosen space.
            if (local)
            {
                t.localPosition = new Vector3(b.x ? vector.x : t.localPosition.x,
                    b.y ? vector.y : t.localPosition.y,
                    b.z ? vector.z : t.localPosition.z);
            }
            else
            {
                t.position = new Vector3(b.x ? vector.x : t.position.x,
                    b.y ? vector.y : t.position.y,
                    b.z ? vector.z : t.position.z);
            }
        }

        /// <summary>
        /// Set position with Vector3Bool
        /// </summary>
        public static void SetPosition(this Transform t, Vector3 vector, bool local, Vector3Bool b)
        {
            // Same behaviour as the overload above; only the argument order differs.
            if (local)
            {
                t.localPosition = new Vector3(b.x ? vector.x : t.localPosition.x,
                    b.y ? vector.y : t.localPosition.y,
                    b.z ? vector.z : t.localPosition.z);
            }
            else
            {
                t.position = new Vector3(b.x ? vector.x : t.position.x,
                    b.y ? vector.y : t.position.y,
                    b.z ? vector.z : t.position.z);
            }
        }

        /// <summary>
        /// Set position with bools
        /// </summary>
        public static void SetPosition(this Transform t, Vector3 vector, bool x, bool y, bool z)
        {
            // Always world space; unflagged axes keep their current world value.
            t.position = new Vector3(x ? vector.x : t.position.x,
                y ? vector.y : t.position.y,
                z ? vector.z : t.position.z);
        }


        /// <summary>
        /// Set x of position
        /// </summary>
        public static void SetPosX(this Transform t, float val)
        {
            // World space; the SetLocalPos methods below write localPosition instead.
            t.position = new Vector3(val,
                t.position.y,
                t.position.z);
        }


        /// <summary>
        /// Set y of position
        /// </summary>
        public static void SetPosY(this Transform t, float val)
        {
            t.position = new Vector3(t.position.x,
                val,
                t.position.z);
        }


        /// <summary>
        /// Set z of position
        /// </summary>
        public static void SetPosZ(this Transform t, float val)
        {
            t.position = new Vector3(t.position.x,
                t.position.y,
                val);
        }

        /// <summary>
        /// Set x of local position
        /// </summary>
        public static void SetLocalPosX(this Transform t, float val)
        {
            t.localPosition = new Vector3(val,
                t.localPosition.y,
                t.localPosition.z);
        }


        /// <summary>
        /// Set y of local position
        /// </summary>
        public static void SetLocalPosY(this Transform t, float val)
        {
            t.localPosition = new Vector3(t.localPosition.x,
                val,
                t.localPosition.z);
        }


        /// <summary>
        /// Set z of local position
        /// </summary>
        public static void SetLocalPosZ(this Transform t, float val)
        {
            t.localPosition = new Vector3(t.localPosition.x,
                t.localPosition.y,
                val);
        }

        /// <summary>
        /// Transform a local rotation to a world quaternion
        /// </summary>
        public static Quaternion TransformRotation(this Transform t, Quaternion localRot)
        {
            // Local rotation r becomes rotation * r, the world rotation a child with localRotation
            // r would have.
            return t.rotation * localRot;
        }

        /// <summary>
        /// Transform a world rotation to a local quaternion
        /// </summary>
        public static Quaternion InverseTransformRotation(this Transform t, Quaternion worldRot)
        {
            // Undoes TransformRotation: InverseTransformRotation(TransformRotation(r)) gives r
            // back.
            return Quaternion.Inverse(t.rotation) * worldRot;
        }
        #endregion

    }
}
