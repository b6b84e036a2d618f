/*
 * TransformManager animates positions from a static dictionary that maps each Transform to a queue
 * of tweens. Each frame, Update advances them. MoveTo and MoveToLocal add a trMod that holds
 * start, end, duration, delay and space, then sort the queue by progress. Only the queue entry at
 * index 0 writes the Transform. A later entry that starts takes the earlier entry's current point
 * as its own start and marks the earlier entries done. Transforms whose queues are empty or
 * destroyed are dropped. The scaling and rotating maps are declared but not used by these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace SylaLio.Transforms
{
    [Serializable]
    public class trMod
    {
        public float t = 0,
            time = 1;
        public Vector3 start, end;
        public Vector3Bool axises;
        public bool ease = true,
            ignoreTimeScale,
            local;

        public trMod(
            Transform r,
            Vector3 start,
            Vector3 end,
            Vector3Bool axises,
            float time,
            float delay,
            bool ease,
            bool ignoreTimeScale,
            bool local
        )
        {
            // While t is negative it counts delay in seconds; from 0 it is the fraction of time
            // elapsed, so delay 0.5 with time 2 starts at -0.5.
            this.t = -delay;
            this.start = start;
            this.end = end;
            this.time = time;
            this.ease = ease;
            this.ignoreTimeScale = ignoreTimeScale;
            this.local = local;
            this.axises = axises;
        }
    }

    public class TransformManager : Singleton<TransformManager>
    {
        static Dictionary<Transform, List<trMod>> moving = new Dictionary<Transform, List<trMod>>(),
            scaling = new Dictionary<Transform, List<trMod>>(),
            rotating = new Dictionary<Transform, List<trMod>>();

        void Update()
        {
            if (moving.Count > 0)
                HandleMoves();
        }
        public void HandleMoves()
        {
            List<Transform> rem = new List<Transform>();
            foreach (KeyValuePair<Transform, List<trMod>> kv in moving)
            {
                if (kv.Key == null || kv.Value == null || kv.Value.Count == 0)
                {
                    rem.Add(kv.Key);
                    continue;
                }
                List<trMod> done = new List<trMod>();
                for (int i = 0; i < kv.Value.Count; i++)
                {
                    trMod m = kv.Value[i];
                    // Seconds are added directly during the delay and divided by time afterwards:
                    // with time 2, a 0.1 s frame adds 0.05.
                    m.t += (m.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / (m.t >= 0 ? m.time : 1);
                    if (m.t >= 1)
                    {
                        done.Add(m);
                        // The next tween continues from the Transform's actual position, read in
                        // that tween's own space.
                        if (kv.Value.Count > i + 1)
                            kv.Value[i + 1].start = kv.Value[i + 1].local ? kv.Key.localPosition : kv.Key.position;
                    }
                    // The entry at index 0 moves the Transform only after its delay, on the axes
                    // flagged in axises.
                    if (i == 0 && m.t >= 0)
                        kv.Key.SetPosition(Vector3.Lerp(m.start, m.end, m.ease ? Easer.Ease(m.t) : m.t), m.axises, m.local);
                    else if (m.t >= 0)
                    {
                        // When the two spaces differ, the earlier tween's current point is
                        // converted into this tween's space before it is used as the start.
                        if (kv.Value[i - 1].local != kv.Value[i].local)
                            if (kv.Value[i].local)
                                m.start = kv.Key.ToLocalPoint(Vector3.Lerp(kv.Value[i - 1].start, kv.Value[i - 1].end, kv.Value[i - 1].ease ? Easer.Ease(kv.Value[i - 1].t) : kv.Value[i - 1].t));
                            else
                                m.start = kv.Key.ToWorldPoint(Vector3.Lerp(kv.Value[i - 1].start, kv.Value[i - 1].end, kv.Value[i - 1].ease ? Easer.Ease(kv.Value[i - 1].t) : kv.Value[i - 1].t));
                        else
                            m.start = Vector3.Lerp(kv.Value[i - 1].start, kv.Value[i - 1].end, kv.Value[i - 1].ease ? Easer.Ease(kv.Value[i - 1].t) : kv.Value[i - 1].t);
                        // Earlier entries are superseded, so the newest running tween takes over
                        // on the next frame.
                        for (int j = 0; j < i; j++)
                            if (!done.Contains(kv.Value[j]))
                                done.Add(kv.Value[j]);
                    }
                }
                // Removal waits until the loop ends, so indexes stay valid during the pass.
                foreach (var i in done)
                    try
                    {
                        kv.Value.Remove(i);
                    }
                    catch { }
            }
            // Keys are removed after enumeration, since changing a Dictionary while enumerating it
            // throws. An emptied queue is dropped on the following frame.
            foreach (var i in rem)
                try
                {
                    moving.Remove(i);
                }
                catch { }
        }
        /// <summary>
        /// The start is captured now but is overwritten when the tween takes over from a
        /// predecessor. Sorting by t descending puts running tweens before delayed ones, e.g. t
        /// values 0.4, 0 and -0.2.
        /// </summary>
        public void MoveTo(Transform o, Vector3 target, Vector3Bool axises, float time = 0.3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        {
            if (moving.ContainsKey(o))
            {
                moving[o].Add(new trMod(o, o.position, target, axises, time, delay, ease, ignoreTimeScale, false));
                if (moving[o].Count > 1)
                    moving[o] = moving[o].OrderByDescending(x => x.t).ToList();
            }
            else
                moving.Add(o, new List<trMod>() { new trMod(o, o.position, target, axises, time, delay, ease, ignoreTimeScale, false) });
        }
        /// <summary>
        /// Same as MoveTo, but in local space, starting from localPosition.
        /// </summary>
        public void MoveToLocal(Transform o, Vector3 target, Vector3Bool axises, float time = 0.3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        {
            if (moving.ContainsKey(o))
            {
                moving[o].Add(new trMod(o, o.localPosition, target, axises, time, delay, ease, ignoreTimeScale, true));
                if (moving[o].Count > 1)
                    moving[o] = moving[o].OrderByDescending(x => x.t).ToList();
            }
            else
                moving.Add(o, new List<trMod>() { new trMod(o, o.localPosition, target, axises, time, delay, ease, ignoreTimeScale, true) });
        }
    }
}
