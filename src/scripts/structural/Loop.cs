/*
 * Each Update, places this object between min and max using the phase (Time.time / time + delay) %
 * 1, which repeats every time seconds. delay shifts it by a fraction of a cycle. With loopBack the
 * phase first goes through Easer.Ease with Linear and Dome.
 */
using System;
using UnityEngine;

namespace SylaLio
{
    public class Loop : MonoBehaviour
    {
        public Vector3Bool affect = Vector3Bool.tru;
        public bool local = true;
        public Vector3 min;
        public Vector3 max;
        public float time = 1f;
        public bool loopBack;
        [Range(0, 1)]
        public float delay;

        // Update is called once per frame
        void Update()
        {
            // For example, time 2 and delay 0.25 at Time.time 3 give 1.75 % 1 = 0.75. Without
            // loopBack, the object jumps from max back to min each cycle.
            if (loopBack)
                transform.SetPosition(Vector3.Lerp(min, max, Easer.Ease((Time.time / time + delay) % 1f, EaseFunc.Linear, EaseType.Dome)), affect, local);
            else
                transform.SetPosition(Vector3.Lerp(min, max, (Time.time / time + delay) % 1f), affect, local);
        }
    }
}
