/*
 * Each LateUpdate, also in the editor, turns this object along the line between it and the main
 * camera. inversed chooses the order of the two points passed to Vector.Gap, and horizontal
 * flattens the direction onto the XZ plane.
 */
using UnityEngine;

namespace SylaLio
{
    [ExecuteInEditMode]
    public class LookAtCamera : MoreBehaviour
    {
        public bool inversed = false;
        public bool horizontal = false;

        private void LateUpdate()
        {
            // Camera.main is null when no camera is tagged MainCamera, so nothing is rotated then.
            if (Camera.main == null) return;
            
            if (horizontal)
            {
                Vector3 gap = inversed ? Vector.Gap(transform.position, Camera.main.transform.position) : Vector.Gap(Camera.main.transform.position, transform.position);
                // Zeroing y leaves only the heading, so the object stays upright.
                gap.y = 0f;
                transform.rotation = Quaternion.LookRotation(gap.normalized);
            }
            else
            transform.rotation = Quaternion.LookRotation((inversed ? Vector.Gap(transform.position, Camera.main.transform.position)
                : Vector.Gap(Camera.main.transform.position, transform.position)).normalized);
        }
    }
}
