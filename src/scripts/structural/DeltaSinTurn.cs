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
            float b0 = Mathf.Sin((Time.time - Time.deltaTime) * t + ((_xPosAffect ? this.transform.position.x : 0f) + (_yPosAffect ? this.transform.position.y : 0f) + (_zPosAffect ? this.transform.position.z : 0f)) * posAffectScale);
            float b = Mathf.Sin(Time.time * t + ((_xPosAffect ? this.transform.position.x : 0f) + (_yPosAffect ? this.transform.position.y : 0f) + (_zPosAffect ? this.transform.position.z : 0f)) * posAffectScale);

            transform.Rotate(new Vector3(_x ? a * b : transform.localEulerAngles.x,
                _y ? a * b : transform.localEulerAngles.y,
                _z ? a * b : transform.localEulerAngles.z) - new Vector3(_x ? a * b0 : transform.localEulerAngles.x,
                _y ? a * b0 : transform.localEulerAngles.y,
                _z ? a * b0 : transform.localEulerAngles.z), space);
        }
    }
}
