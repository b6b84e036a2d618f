/*
 * Holds one tween's state: start and end times on either scaled or unscaled game time, a per-frame
 * callback that receives progress, and a completion callback. isDead compares endTime with the
 * matching clock. DiePeacefully makes the tween dead at once and by default clears both callbacks.
 */
using UnityEngine;

namespace SylaLio
{
    public class ITween
    {
        public float startTime;
        public float endTime;
        public System.Action<float> tween;
        public System.Action callback;
        public bool unscaledTime;
        public bool isDead
        {
            get
            {
                return endTime <= (unscaledTime ? Time.unscaledTime : Time.time);
            }
        }
        public ITween(System.Action<float> tween, float time, float endTime, bool unscaledTime, System.Action callback)
        {
            this.tween = tween;
            this.callback = callback;
            this.startTime = time;
            this.endTime = endTime;
            this.unscaledTime = unscaledTime;
        }
        public void DiePeacefully(bool removeCallbacks = true)
        {
            startTime = -1;
            endTime = 0;
            if (removeCallbacks)
            {
                tween = null;
                callback = null;
            }
        }
    }
}
