/*
 * Records the body's starting pose in Awake. When Reset is called, it puts the Rigidbody back
 * there with the configured velocity and angular velocity, then applies those velocities again at
 * the next FixedUpdate.
 */
using UnityEngine;

namespace SylaLio
{
    [RequireComponent(typeof(Rigidbody))]
    public class ResetRigibodyPosition : MonoBehaviour
    {
        Rigidbody body;
        Vector3 pos;
        Quaternion rotation;
        /// <summary>
        /// These are the velocities given to the body after a reset; zero leaves it at rest.
        /// </summary>
        public Vector3 velocity;
        public Vector3 angularVelocity;
        bool resetVelocity;
        public float gravityEffect = 1;

        private void Awake()
        {
            body = GetComponent<Rigidbody>();
            pos = transform.position;
            rotation = transform.rotation;

        }
        [PlayButton]
        private void Reset()
        {
            if (body == null) return; // before Awake: added or reset in the editor
            this.resetVelocity = true;
            body.position = this.pos;
            body.rotation = this.rotation;

            body.velocity = this.velocity;
            body.angularVelocity = this.angularVelocity;
        }
        private void FixedUpdate()
        {
            // The flag makes this second application happen only once per Reset.
            if (this.resetVelocity)
            {
                body.velocity = this.velocity;
                body.angularVelocity = this.angularVelocity;
               this.resetVelocity = false;
            }
        }
    }
}
