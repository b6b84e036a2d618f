/*
 * Each LateUpdate, also in the editor, sets the rotation from absolute Time.time. Every axis
 * flagged in direction turns at rpm revolutions per minute, in world or local space, while
 * unflagged axes keep their current Euler angle. Because the angle comes from elapsed time rather
 * than summed deltas, it does not drift. With no axis flagged, the world rotation instead lerps
 * from min to max by Time.time.modulo(1).
 */
using UnityEngine;

namespace SylaLio
{
    [ExecuteInEditMode]
    public class Turn : MonoBehaviour {
        public Vector3 rpm = Vector3.one;
        public Vector3Bool direction = Vector3Bool.fals;
        public Space space = Space.Self;
        public Quaternion min = Quaternion.identity;
        public Quaternion max;
        // Start is called before the first frame update
        void Start () {
            // Start replaces any inspector value of max.
            max = Quaternion.Euler (359f, 359f, 359f);
        }

        // Will be called after all regular updates have finished
        void LateUpdate () {
            
            if (space == Space.World) {
                // Angle = 360 × revolutions so far, wrapped by % 360. For example, rpm.y 30 at
                // Time.time 3 s gives 1.5 revolutions, or 540°, which becomes 180°.
                transform.rotation = Quaternion.Euler (direction.x ? ((360f * (((Time.time * rpm.x) / 60f)) % 360f)) : transform.eulerAngles.x,
                    direction.y ? ((360f * (((Time.time * rpm.y) / 60f)) % 360f)) : transform.eulerAngles.y, direction.z ? ((360f * (((Time.time * rpm.z) / 60f)) % 360f)) : transform.eulerAngles.z);
            } else {
                transform.localRotation = Quaternion.Euler (direction.x ? ((360f * (((Time.time * rpm.x) / 60f)).modulo(1))) : transform.localEulerAngles.x,
                    direction.y ? ((360f * (((Time.time * rpm.y) / 60f)).modulo(1))) : transform.localEulerAngles.y, direction.z ? ((360f * (((Time.time * rpm.z) / 60f)).modulo(1))) : transform.localEulerAngles.z);
            
            }

            // This runs after the branch above, so with no axis flagged it overrides the rotation
            // whatever space is set to.
            if (!direction.x && !direction.y && !direction.z)
                this.transform.rotation = Quaternion.Lerp (min, max, Time.time.modulo(1));
        }
    }
}
