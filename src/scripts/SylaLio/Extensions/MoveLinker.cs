/*
 * Routes timed moves to the single TimeExtension.MoveManager instance, which keeps two lists: pmr
 * for position and rotation, and pmrs for position, rotation and local scale. Each Transform
 * overload first scans its list for an entry whose t is the same transform and retargets it with
 * ChangeTarget. Only when no entry matches does it enqueue a new record, so these methods add a
 * record for a transform only when its list has none. The GameObject overloads forward to their
 * transform, and the local variants differ only in passing true instead of false as the last
 * argument.
 */
using UnityEngine;

namespace SylaLio
{
    public static class MoveLinker
    {
        // --------------------only pos and rot

        public static void MoveTo(this GameObject t, Vector3 position, Quaternion rotation, float time = 0.3f)
        {
            t.transform.MoveTo(position, rotation, time);
        }

        public static void MoveTo(this Transform t, Vector3 position, Quaternion rotation, float time = 0.3f)
        {
            // A repeat call for a transform already in pmr changes that record's position,
            // rotation and time instead of adding a second record. A transform that is only in
            // pmrs is not found here.
            foreach (TimeExtension.PMR c in Singleton<TimeExtension.MoveManager>.Instance.pmr)
            {
                if (c.t == t)
                {
                    c.ChangeTarget(position, rotation, time, false);
                    return;
                }
            }
            Singleton<TimeExtension.MoveManager>.Instance.EnqueueMove(new TimeExtension.PMR(t, position, rotation, time, false));
        }

        public static void MoveToLocal(this GameObject t, Vector3 position, Quaternion rotation, float time = 0.3f)
        {
            t.transform.MoveToLocal(position, rotation, time);
        }

        public static void MoveToLocal(this Transform t, Vector3 position, Quaternion rotation, float time = 0.3f)
        {
            foreach (TimeExtension.PMR c in Singleton<TimeExtension.MoveManager>.Instance.pmr)
            {
                if (c.t == t)
                {
                    c.ChangeTarget(position, rotation, time, true);
                    return;
                }
            }
            Singleton<TimeExtension.MoveManager>.Instance.EnqueueMove(new TimeExtension.PMR(t, position, rotation, time, true));
        }

        // --------------------only pos and rot and locScale

        public static void MoveTo(this GameObject t, Vector3 position, Quaternion rotation, Vector3 locScale, float time = 0.3f)
        {
            t.transform.MoveTo(position, rotation, locScale, time);
        }

        public static void MoveTo(this Transform t, Vector3 position, Quaternion rotation, Vector3 locScale, float time = 0.3f)
        {
            // Only pmrs is searched, so a transform can have a record here and another in pmr at
            // the same time.
            foreach (TimeExtension.PMRS c in Singleton<TimeExtension.MoveManager>.Instance.pmrs)
            {
                if (c.t == t)
                {
                    c.ChangeTarget(position, rotation, locScale, time, false);
                    return;
                }
            }
            Singleton<TimeExtension.MoveManager>.Instance.EnqueueMove(new TimeExtension.PMRS(t, position, rotation, locScale, time, false));
        }

        public static void MoveToLocal(this GameObject t, Vector3 position, Quaternion rotation, Vector3 locScale, float time = 0.3f)
        {
            t.transform.MoveToLocal(position, rotation, locScale, time);
        }

        /// <summary>
        /// The time default of 0.3 applies to all four overloads, and the same lookup runs before
        /// any enqueue.
        /// </summary>
        public static void MoveToLocal(this Transform t, Vector3 position, Quaternion rotation, Vector3 locScale, float time = 0.3f)
        {
            foreach (TimeExtension.PMRS c in Singleton<TimeExtension.MoveManager>.Instance.pmrs)
            {
                if (c.t == t)
                {
                    c.ChangeTarget(position, rotation, locScale, time, true);
                    return;
                }
            }
            Singleton<TimeExtension.MoveManager>.Instance.EnqueueMove(new TimeExtension.PMRS(t, position, rotation, locScale, time, true));
        }
    }
}
