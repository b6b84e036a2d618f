/*
 * A serializable list of points, stored in either world or local space and converted through a
 * given Transform when needed, with optional smoothing. useWorldSpace tells how _points is read.
 * GetWorldPoses and GetLocalPoses convert only when the stored space differs, and otherwise return
 * the stored list itself. SetWorldPoses converts incoming world points into the stored space.
 * smoothPoints and GetWorldSmoothed clamp the smoothing settings in place, then pass the points to
 * ListsExtensions.SmoothTyped when there are enough of them. The file also declares serializable
 * UnityEvent subclasses with fixed argument types.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SylaLio
{
    [System.Serializable]
    public class sPath
    {
        public bool loop;

        [SerializeField]
        private List<Vector3> _points;

        public bool useWorldSpace = true;

        public float smoothLength;
        public float extrapolate;
        public int smoothResolution;
        public LineSmoothType lineSmoothType;

        /// <summary>
        /// Get the path as smoothed vectors.
        /// </summary>
        public List<Vector3> smoothPoints
        {
            get
            {
                // The getter writes the clamped settings back: a negative resolution becomes 0 and
                // smoothLength is held within 0..1.
                smoothResolution = Mathf.Max(0, smoothResolution);
                smoothLength = maths.Clamp01(smoothLength);
                if (smoothLength > 0)
                {
                    // Smoothing needs at least two points for a loop or three for an open path;
                    // otherwise, or when smoothLength is 0, the raw points come back.
                    if ((loop && points.Count > 1) || points.Count > 2)
                    {
                        return ListsExtensions.SmoothTyped(points, lineSmoothType, smoothResolution, smoothLength, loop, extrapolate);
                    }
                }
                // A looping path returns a copy, but an open one returns the stored list itself,
                // so edits to that result change the path.
                if (loop)
                {
                    return new List<Vector3>(points);
                }
                return points;
            }
        }

        public List<Vector3> GetWorldSmoothed(Transform t)
        {
            List<Vector3> pos = GetWorldPoses(t);

            smoothResolution = Mathf.Max(0, smoothResolution);
            smoothLength = maths.Clamp01(smoothLength);
            if (smoothLength > 0)
            {
                // Uses the same count rule as smoothPoints; pos has the same length as the stored
                // points.
                if ((loop && points.Count > 1) || points.Count > 2)
                {
                    return ListsExtensions.SmoothTyped(pos, lineSmoothType, smoothResolution, smoothLength, loop, extrapolate);
                }
            }
            return pos;
        }

        public void ToWorld(Transform t)
        {

            // When the points are already in world space, GetWorldPoses hands back the same list,
            // so this only sets the flag.
            _points = GetWorldPoses(t);
            useWorldSpace = true;
        }
        public void ToLocal(Transform t)
        {
            // The flag is cleared before the call, so SetWorldPoses treats the current points as
            // world positions and stores them through InverseTransformPoint.
            useWorldSpace = false;
            SetWorldPoses(t, new List<Vector3>(_points));
        }

        public List<Vector3> GetWorldPoses(Transform t)
        {
            if (useWorldSpace)
            {
                // This is the stored list itself, not a copy; callers that modify it change the
                // path.
                return _points;
            }
            else
            {
                List<Vector3> ret = new List<Vector3>();
                foreach (Vector3 v in _points)
                {
                    ret.Add(t.TransformPoint(v));
                }
                return ret;
            }
        }
        public List<Vector3> GetLocalPoses(Transform t)
        {
            if (!useWorldSpace)
            {
                return _points;
            }
            else
            {
                List<Vector3> ret = new List<Vector3>();
                foreach (Vector3 v in _points)
                {
                    ret.Add(t.InverseTransformPoint(v));
                }
                return ret;
            }
        }
        public void SetWorldPoses(Transform t, List<Vector3> poses)
        {

            if (useWorldSpace)
            {
                // In world space, the given list is stored by reference, not copied.
                _points = poses;
            }
            else
            {
                _points = new List<Vector3>();
                foreach (Vector3 v in poses)
                {
                    _points.Add(t.InverseTransformPoint(v));
                }
            }
        }
        /// <summary>
        /// Get the path.
        /// </summary>
        public List<Vector3> points
        {
            get
            {
                return _points;
            }
            set
            {
                _points = value;
            }
        }
    }

    #region Unity Events

    /// <summary>
    /// Event type with no parameters.
    /// </summary>
    [System.Serializable]
    public class unityEvent : UnityEvent { }

    /// <summary>
    /// Event type with int parameter.
    /// </summary>
    [System.Serializable]
    public class unityIntEvent : UnityEvent<int> { }
    /// <summary>
    /// Event type with boolean parameter.
    /// </summary>
    [System.Serializable]
    public class unityBoolEvent : UnityEvent<bool> { }
    /// <summary>
    /// Event type with float parameter.
    /// </summary>
    [System.Serializable]
    public class unityFloatEvent : UnityEvent<float> { }
    /// <summary>
    /// Event type with Vector3 parameter.
    /// </summary>
    [System.Serializable]
    public class unityVector3Event : UnityEvent<Vector3> { }
    /// <summary>
    /// Event type with string parameter.
    /// </summary>
    [System.Serializable]
    public class unityStringEvent : UnityEvent<string> { }
    /// <summary>
    /// Event type with MonoBehaviour parameter.
    /// </summary>
    [System.Serializable]
    public class unityBehaviourEvent : UnityEvent<MonoBehaviour> { }
    /// <summary>
    /// Event type with GameObject parameter.
    /// </summary>
    [System.Serializable]
    public class unityGameObjectEvent : UnityEvent<GameObject> { }
    /// <summary>
    /// Event type with Transform parameter.
    /// </summary>
    [System.Serializable]
    public class unityTransformEvent : UnityEvent<Transform> { }

    #endregion
}
