/*
 * Swings localEulerAngles each Update around the angles captured in Start, by a degrees times
 * sin(Time.time × t + phase) on each flagged axis. This overwrites any other rotation on those
 * axes. The phase sums the selected world position components times posAffectScale.
 */
using UnityEngine;

namespace SylaLio
{
    public class SinTurn : MonoBehaviour
    {
        public float t = 1f;
        public float a = 1f;
        public float posAffectScale = 1f;

        public bool _x, _y, _z;
        public bool _xPosAffect, _yPosAffect, _zPosAffect;
        private Vector3 origin;

        // Start is called before the first frame update
        void Start()
        {
            origin = transform.localEulerAngles;
        }

        // Update is called once per frame
        void Update()
        {
            float wave = Mathf.Sin(Time.time * t + ((_xPosAffect ? this.transform.position.x : 0f) + (_yPosAffect ? this.transform.position.y : 0f) + (_zPosAffect ? this.transform.position.z : 0f)) * posAffectScale);

            // For example, origin.y 90 and a 15 swing Y between 75 and 105 degrees.
            this.transform.localEulerAngles = new Vector3(
                _x ? origin.x + a * wave : transform.localEulerAngles.x,
                _y ? origin.y + a * wave : transform.localEulerAngles.y,
                _z ? origin.z + a * wave : transform.localEulerAngles.z
            );
        }
    }
}
