/*
 * Moves this object toward followed each LateUpdate by lerping a fraction of the remaining gap. It
 * snaps onto followed once Vector.LesserThan reports the gap under threshold. Enabling the
 * component jumps straight to followed through CopyOnce.
 */
using UnityEngine;

namespace SylaLio
{
    public class Follow : MonoBehaviour {
        public Transform followed;
        public float lerpTime = 1f;
        public float threshold = .001f;
        private float y;

        // Start is called before the first frame update
        void Start () {
            y = transform.localPosition.y;
        }

        /// <summary>
        /// OnEnable runs before Start and on every re-enable, so the object begins on followed
        /// instead of gliding in.
        /// </summary>
        private void OnEnable () {
            CopyOnce ();
        }

        public void CopyOnce () {
            if (followed != null) {
                transform.position = followed.position;
            }
        }

        void LateUpdate () {
            if (followed != null) {
                if (Vector.LesserThan (followed.position - transform.position, threshold)) {
                    transform.position = followed.position;
                } else {
                    // For example, lerpTime 1 at 60 fps closes about 1/60 of the gap each frame.
                    // Vector3.Lerp clamps a fraction above 1, landing on followed.
                    transform.position = Vector3.Lerp (transform.position, followed.position, lerpTime * Time.deltaTime);
                }
            }
        }
    }
}
