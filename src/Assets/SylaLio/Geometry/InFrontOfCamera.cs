/*
 * Each LateUpdate places this object distance units along the main camera's local forward axis,
 * rotated by a 180-degree yaw combined with the camera's rotation; until a main camera exists, it
 * only looks one up and skips that frame.
 */
using UnityEngine;

namespace SylaLio
{
    public class InFrontOfCamera : MoreBehaviour
    {
        Transform cameraTransform;
        public float distance = 2.25f;
        private void LateUpdate()
        {
            if (!cameraTransform)
            {
                if (Camera.main) cameraTransform = Camera.main.transform;
                return;
            }

            transform.position = cameraTransform.TransformPoint(new Vector3(0, 0, distance));
            transform.rotation = Quaternion.Euler(0, 180, 0) * cameraTransform.rotation;

        }
    }
}
