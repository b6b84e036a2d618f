/*
 * Sends method names to target depending on whether target lies strictly between minRange and
 * maxRange of this object. Start seeds that state, and each LateUpdate sends onEnter or onExit
 * when it changes and onStayIn or onStayOut otherwise. Messages go through SendMessage on target's
 * GameObject, so any component there with a matching method receives them, and a missing receiver
 * is not an error. target must be assigned, because every path reads its position.
 */
using UnityEngine;

namespace SylaLio
{
	public class SendMessageByDistance : MoreBehaviour
	{
        [Tooltip("if set, SendMessage(string) will be called on target")]
        public string onExit;
        [Tooltip("if set, SendMessage(string) will be called on target")]
        public string onEnter;
        [Tooltip("if set, SendMessage(string) will be called on target")]
        public string onStayIn;
        [Tooltip("if set, SendMessage(string) will be called on target")]
        public string onStayOut;
        public float maxRange = 1f;
        public float minRange = 0f;
        public bool ignoreAtInit = true;
        bool inZone = false;
        public Transform target;
        // Use this for initialization
        void Start()
        {
            // Seeding keeps the first LateUpdate from seeing a change; with ignoreAtInit off, the
            // starting state is announced here.
            this.inZone = this.isInZone;
            if (!this.ignoreAtInit)
            {
                if (this.inZone)
                {
                    // Null, empty or whitespace names send nothing.
                    if (!string.IsNullOrWhiteSpace(this.onEnter))
                    {
                        this.target.SendMessage(this.onEnter, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(this.onExit))
                    {
                        this.target.SendMessage(this.onExit, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
        public bool isInZone
        {
            get
            {
                // Both bounds are exclusive: with minRange 0 and maxRange 1, a gap of 0.5 is in,
                // while gaps of 0 and 1 are both out.
                return (this.ToLocalPoint(this.target.position) - this.transform.localPosition).magnitude > this.minRange &&
                        (this.ToLocalPoint(this.target.position) - this.transform.localPosition).magnitude < this.maxRange;
            }
        }
        void LateUpdate()
        {
            if (this.inZone != this.isInZone)
            {
                // On a change only onEnter or onExit is sent; stay messages resume on the
                // following frame.
                this.inZone = !this.inZone;
                if (this.inZone)
                {
                    if (!string.IsNullOrWhiteSpace(this.onEnter))
                    {
                        this.target.SendMessage(this.onEnter, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(this.onExit))
                    {
                        this.target.SendMessage(this.onExit, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            else
            {
                if (this.inZone)
                {

                    if (!string.IsNullOrWhiteSpace(this.onStayIn))
                    {
                        this.target.SendMessage(this.onStayIn, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(this.onStayOut))
                    {
                        this.target.SendMessage(this.onStayOut, SendMessageOptions.DontRequireReceiver);
                    }
                }

            }
        }
    }
}
