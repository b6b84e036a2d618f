/*
 * Rocks this object by a sine of time each LateUpdate. It applies only the change in angle since
 * the last frame through transform.Rotate, so other rotation on the object is kept. t scales time
 * and a sets the amplitude in degrees. The selected world position components, times
 * posAffectScale, shift the phase, so objects at different places swing out of step.
 */
using UnityEngine;

namespace SylaLio
{
    public class DeltaSinTurn : MonoBehaviour
    {
        public float t = 1f;
        public float a = 1f;
        public float posAffectScale = 1f;

        public bool _x, _y, _z;
        public bool _xPosAffect, _yPosAffect, _zPosAffect;
        public Space space = Space.Self;
        
        private Vector3 origin;

        // Start is called before the first frame update
        void Start()
        {
        }

        void LateUpdate()
        {
            // The previous frame's wave is rebuilt from Time.time - Time.deltaTime rather than
            // stored, so no state carries between frames.
            float previousWave = Mathf.Sin((Time.time - Time.deltaTime) * t + ((_xPosAffect ? this.transform.position.x : 0f) + (_yPosAffect ? this.transform.position.y : 0f) + (_zPosAffect ? this.transform.position.z : 0f)) * posAffectScale);
            float wave = Mathf.Sin(Time.time * t + ((_xPosAffect ? this.transform.position.x : 0f) + (_yPosAffect ? this.transform.position.y : 0f) + (_zPosAffect ? this.transform.position.z : 0f)) * posAffectScale);

            // For flagged axes the vector is a × (wave − previousWave); unflagged axes subtract
            // their own Euler angle from itself and give 0. For example, a 10, wave 0.5 and
            // previousWave 0.4 give a 1° turn this frame.
            transform.Rotate(new Vector3(_x ? a * wave : transform.localEulerAngles.x,
                _y ? a * wave : transform.localEulerAngles.y,
                _z ? a * wave : transform.localEulerAngles.z) - new Vector3(_x ? a * previousWave : transform.localEulerAngles.x,
                _y ? a * previousWave : transform.localEulerAngles.y,
                _z ? a * previousWave : transform.localEulerAngles.z), space);
        }
    }
}
