/*
 * Pulses localScale around the scale captured in Start. Each flagged axis is offset by its own
 * amplitude from a, times one shared sine. The phase comes from the summed selected world position
 * components times posAffectScale.
 */
using UnityEngine;

namespace SylaLio
{
    public class SinScaleUnequal : MonoBehaviour
    {
        public float t = 1f;
        public Vector3 a = Vector3.one;
        public float posAffectScale = 1f;

        public bool _x,_y,_z;
        public bool _xPosAffect,_yPosAffect,_zPosAffect;
        private Vector3 origin;

        // Start is called before the first frame update
        void Start()
        {
            origin = transform.localScale;
        }

        // Update is called once per frame
        void Update()
        {
            float phase = ((_xPosAffect ? this.transform.position.x : 0f) + (_yPosAffect ? this.transform.position.y : 0f) + (_zPosAffect ? this.transform.position.z : 0f)) * posAffectScale;

            // For example, origin.y 1 and a.y 0.2 move Y from 0.8 to 1.2 as the sine goes from −1
            // to 1.
            this.transform.localScale = new Vector3(
                _x ? origin.x + a.x * Mathf.Sin(Time.time * t + phase) : transform.localScale.x,
                _y ? origin.y + a.y * Mathf.Sin(Time.time * t + phase) : transform.localScale.y,
                _z ? origin.z + a.z * Mathf.Sin(Time.time * t + phase) : transform.localScale.z
            );
        }
    }
}
