/*
 * Each LateUpdate, smooths the Vector.Gap between position and followed's last position into gap
 * with SmoothDamp. It then moves by gap × speed × deltaTime, so the approach speed follows a
 * damped version of the distance. vpos keeps its last value when followed is missing.
 */
using UnityEngine;

namespace SylaLio
{
    public class FollowWithRefSpeed : MoreBehaviour {
        public Transform followed;
        public float smoothTime = 0.1f;
        public float maxVelocity = 10f;
        public float speed = 15f;
        public Vector3 velocity = Vector3.zero;
        public Vector3 vpos;
        public Vector3 gap;


        void LateUpdate () {
            if (followed) {
                vpos = followed.position;
            }

            gap = Vector3.SmoothDamp(gap, Vector.Gap(position, vpos), ref velocity, smoothTime, maxVelocity);
            
            transform.position += gap * Time.deltaTime * speed;
        }
    }
}
