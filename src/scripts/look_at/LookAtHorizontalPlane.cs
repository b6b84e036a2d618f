using UnityEngine;

namespace SylaLio
{
    [ExecuteInEditMode]
    public class LookAtHorizontalPlane : MonoBehaviour
    {
        public Transform target;
        public Vector3 correction;
        public Vector3 fixTarget;

        public bool lockY = true;
        public bool lookAtFixTarget = true;
        public bool fixTargetKeepsLastPos = true;
        
        // Update is called once per frame
        void Update()
        {
            if (target) {

                Vector3 r = target.position;

                if (fixTargetKeepsLastPos)
                    fixTarget = r;

                if (transform.position == r)
                    transform.localRotation = Quaternion.identity;
                
                else
                if (lockY) transform.LookHorizontal(r);
                else transform.LookAt(r);
                
                transform.localEulerAngles += correction;
            }
            else if (lookAtFixTarget)
            {
                Vector3 r = fixTarget;

                if (lockY) transform.LookHorizontal(r);
                else transform.LookAt(r);
                
                transform.localEulerAngles += correction;
            }
        }
    }
}
