/*
 * Each Update, sets each flagged localScale axis by lerping from vMin to vMax with maths.pSin of
 * scaled time plus a phase. The phase is the sum of the selected world position components times
 * posAffectScale. Unflagged axes are left alone.
 */
using UnityEngine;

namespace SylaLio
{
    public class SinScaleRanged : MonoBehaviour
    {
        public float t = 1f;
        /// <summary>
        /// The initializer applies to vMax only, so vMin starts at (0,0,0).
        /// </summary>
        public Vector3 vMin, vMax = Vector3.one;
        public float posAffectScale = 1f;

        public bool _x, _y, _z;
        public bool _xPosAffect, _yPosAffect, _zPosAffect;
        private Vector3 origin;

        void Awake()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            float wave = maths.pSin(Time.time * t + ((_xPosAffect ? this.transform.position.x : 0f) + (_yPosAffect ? this.transform.position.y : 0f) + (_zPosAffect ? this.transform.position.z : 0f)) * posAffectScale);

            // Mathf.Lerp clamps its factor to 0..1, so each axis stays between vMin and vMax
            // whatever pSin returns.
            this.transform.localScale = new Vector3(
                _x ? Mathf.Lerp(vMin.x, vMax.x, wave) : transform.localScale.x,
                _y ? Mathf.Lerp(vMin.y, vMax.y, wave) : transform.localScale.y,
                _z ? Mathf.Lerp(vMin.z, vMax.z, wave) : transform.localScale.z
            );
        }
    }
}
