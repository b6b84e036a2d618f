/*
 * Each LateUpdate, damps the position toward followed's last known position with
 * Vector3.SmoothDamp, which keeps velocity between frames and caps speed at maxVelocity.
 */
using UnityEngine;

namespace SylaLio
{
    public class FollowSmoothDamp : MoreBehaviour {
        public Transform followed;
        public float smoothTime = 0.1f;
        public float maxVelocity = 10f;
        private Vector3 velocity = Vector3.zero;
        Vector3 vpos;

        void LateUpdate () {

            if (followed) {
                // If followed was never set, vpos stays at (0,0,0) and the object heads there.
                vpos = followed.position;
            }
            transform.position = Vector3.SmoothDamp (position, vpos, ref velocity, smoothTime, maxVelocity);
        }
    }
}
