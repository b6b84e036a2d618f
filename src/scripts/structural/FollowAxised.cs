/*
 * Lerps toward followed each LateUpdate and snaps once Vector.LesserThan reports the gap under
 * threshold. It writes the result through SetPosition together with targetValues and false.
 */
using UnityEngine;

namespace SylaLio
{
    public class FollowAxised : MonoBehaviour {
        public Transform followed;
        public float lerpTime = 1f;
        public float threshold = .001f;
        public Vector3Bool targetValues;

        // Will be called after all regular updates have finished
        void LateUpdate () {
            if (followed != null) {
                if (Vector.LesserThan (followed.position - transform.position, threshold)) {
                    this.transform.SetPosition (followed.position, targetValues, false);
                } else {
                    // Each frame moves lerpTime × deltaTime of the way, for example 1/60 at 60 fps
                    // with lerpTime 1. Vector3.Lerp clamps that fraction to 1.
                    this.transform.SetPosition (Vector3.Lerp (transform.position, followed.position, lerpTime * Time.deltaTime), targetValues, false);
                }
            }
        }
    }
}
