/*
 * Watches followed in Update. Once Vector.GreaterThan reports the gap past distanceThreshold, it
 * starts a coroutine that waits 0.1 s and then eases this object to followed over time seconds.
 * The moving flag keeps a second move from starting while one runs, and OnDisable clears it. The
 * per-axis ease type and function shape the curve. copyRot also copies followed's rotation,
 * keeping only the local Y angle when yOnly is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SylaLio
{
    public class FollowOnDistance : MonoBehaviour
    {
        public Transform followed;
        public float time = 1f;
        public float distanceThreshold = 1f;
        private float y;
        public bool copyRot;
        public bool yOnly;
        bool moving;

        public Vector3EaseType easeType3;
        public Vector3EaseFunc easeFunc3;

        // Start is called before the first frame update
        void Start()
        {
            y = transform.localPosition.y;
        }

        // Disabling ends Follow before it clears moving
        void OnDisable()
        {
            moving = false;
        }

        IEnumerator Follow(float delay = 0f) {
            moving = true;
            yield return new WaitForSeconds(delay);
            float t = 0f;
            // origin is captured after the delay, so the move starts from the position at that
            // moment, while the end point tracks followed live each frame.
            Vector3 origin = this.transform.position;
            while (t < 1) {
                // t runs from 0 to 1 over time seconds; for example, time 1 at 60 fps adds about
                // 0.0167 per frame. Clamp01 makes the last step land on exactly 1, which ends the
                // loop.
                t = Mathf.Clamp01(t + Time.deltaTime / time);

                // If followed goes missing mid-move, t still advances and the coroutine still
                // ends, leaving the object where it was.
                if (followed != null) {
                    Vector3 target = Vector.Lerp(origin, followed.position, Easer.Ease(t, easeType3, easeFunc3));
                    this.transform.position = target;
                    if (copyRot) {
                        this.transform.rotation = followed.rotation;
                        // Zeroes the local X and Z Euler angles, keeping only the Y turn copied
                        // from followed.
                        if (yOnly)
                            this.transform.localEulerAngles = new Vector3(0, this.transform.localEulerAngles.y, 0);
                    }
                }
                yield return null;
            }
            moving = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (followed && !moving && Vector.GreaterThan(transform.position - followed.position, distanceThreshold)) {
                StartCoroutine(Follow(.1f));
            }
        }
    }
}
