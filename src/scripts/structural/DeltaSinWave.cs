/*
 * Bobs this object along chosen local axes by adding, each LateUpdate, the change in a sine of
 * time since the last frame to localPosition, so it stacks with other motion. origin is the local
 * position captured in Start; it sets the phase and cancels out of the delta. The phase uses
 * origin in world space through the parent when isAffectedByWorldPos is set and a parent exists,
 * otherwise origin as local coordinates.
 */
using UnityEngine;

namespace SylaLio
{
    public class DeltaSinWave : MonoBehaviour
    {
        public float t = 1f;
        public bool isAffectedByWorldPos = true;
        public float posAffectScale = 1f;

        public bool _x, _y, _z;
        public bool _xPosAffect, _yPosAffect, _zPosAffect;
        private Vector3 origin;

        // Start is called before the first frame update
        void Start()
        {
            origin = transform.localPosition;
        }

        void LateUpdate()
        {
            float phase = 0f;
            // With no parent there is no parent space to transform through, so the local origin is
            // used as it is.
            if (!isAffectedByWorldPos || transform.parent == null)
                phase = ((_xPosAffect ? origin.x : 0f) + (_yPosAffect ? origin.y : 0f) + (_zPosAffect ? origin.z : 0f)) * posAffectScale;
            else
                phase = ((_xPosAffect ? transform.parent.TransformPoint(origin).x : 0f)
                    + (_yPosAffect ? transform.parent.TransformPoint(origin).y : 0f)
                    + (_zPosAffect ? transform.parent.TransformPoint(origin).z : 0f)) * posAffectScale;
            // Flagged axes get sin(now) − sin(previous frame), with origin cancelling; unflagged
            // axes compute localPosition minus itself, which is 0. The amplitude is fixed at 1
            // unit; for example, sin going from 0.5 to 0.6 moves the object 0.1 this frame.
            this.transform.localPosition += new Vector3(
                _x ? origin.x + Mathf.Sin(Time.time * t + phase) : transform.localPosition.x,
                _y ? origin.y + Mathf.Sin(Time.time * t + phase) : transform.localPosition.y,
                _z ? origin.z + Mathf.Sin(Time.time * t + phase) : transform.localPosition.z) - new Vector3(
                _x ? origin.x + Mathf.Sin((Time.time - Time.deltaTime) * t + phase) : transform.localPosition.x,
                _y ? origin.y + Mathf.Sin((Time.time - Time.deltaTime) * t + phase) : transform.localPosition.y,
                _z ? origin.z + Mathf.Sin((Time.time - Time.deltaTime) * t + phase) : transform.localPosition.z);
        }
    }
}
