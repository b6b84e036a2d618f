using UnityEngine;

namespace SylaLio
{
    public class InFrontOfCamera : MoreBehaviour
    {
        Transform c;
        public float distance = 2.25f;
        private void LateUpdate()
        {
            if (!c)
            {
                if (Camera.main) c = Camera.main.transform;
                return;
            }

            transform.position = c.TransformPoint(new Vector3(0, 0, distance));
            transform.rotation = Quaternion.Euler(0, 180, 0) * c.rotation;

        }
    }
}
