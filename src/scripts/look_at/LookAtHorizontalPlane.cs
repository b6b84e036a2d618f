/*
 * Each Update, also in the editor, turns this object toward target: through LookHorizontal when
 * lockY is set, otherwise through LookAt. It then adds correction to the local Euler angles. With
 * fixTargetKeepsLastPos set, fixTarget stores the target's last position, so if target is lost and
 * lookAtFixTarget is set, the object keeps facing that stored point.
 */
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

                Vector3 targetPosition = target.position;

                if (fixTargetKeepsLastPos)
                    fixTarget = targetPosition;

                // The same position gives no direction to look along, so the local rotation is
                // reset to identity instead.
                if (transform.position == targetPosition)
                    transform.localRotation = Quaternion.identity;
                
                else
                if (lockY) transform.LookHorizontal(targetPosition);
                else transform.LookAt(targetPosition);
                
                // LookAt and the identity reset both set the rotation afresh every frame, so
                // correction is added once rather than piling up.
                transform.localEulerAngles += correction;
            }
            else if (lookAtFixTarget)
            {
                Vector3 targetPosition = fixTarget;

                if (lockY) transform.LookHorizontal(targetPosition);
                else transform.LookAt(targetPosition);
                
                transform.localEulerAngles += correction;
            }
        }
    }
}
