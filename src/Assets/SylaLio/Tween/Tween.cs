/*
 * Runs all tweens from one Singleton instance. DoTween builds an ITween, queues it and calls the
 * tween with 0 right away. Update moves queued tweens into the active list, feeds each its clamped
 * progress and fires the callback of each finished tween before removing it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SylaLio
{
    public class Tween : Singleton<Tween>
    {
        List<ITween> tweens = new List<ITween>();
        Queue<ITween> tweensQueue = new Queue<ITween>();

        protected override void Awake()
        {
            base.Awake();
        }

        public static ITween DoTween(System.Action<float> tween, float time, System.Action callback = null, float delay = 0, bool unscaledTime = false)
        {
            float now = unscaledTime ? Time.unscaledTime : Time.time;
            ITween itween = new ITween(tween, now + delay, now + delay + time, unscaledTime, callback);
            Instance.tweensQueue.Enqueue(itween);
            if (tween != null) tween(0);
            return itween;
        }

        void Update()
        {
            // New tweens wait in the queue, so a DoTween call made from a tween or callback inside
            // the loop below never changes the list being enumerated.
            while (tweensQueue.Count > 0)
            {
                tweens.Add(tweensQueue.Dequeue());
            }

            foreach (var tween in tweens)
            {
                if (tween.tween != null) tween.tween(maths.RemapClamped(tween.unscaledTime ? Time.unscaledTime : Time.time, tween.startTime, tween.endTime, 0, 1));
                if (tween.isDead && tween.callback != null) tween.callback();
            }
            tweens.RemoveAll(t => { return t.isDead; });

        }


    }
}
