/*
 * PMR tweens a Transform's position and rotation from the pose it has when created or retargeted
 * to a target, over a set number of seconds of game time, with quartic in-out easing. PMRS does
 * the same and also tweens localScale. MoveManager keeps both kinds in lists. Each frame it calls
 * their Update and removes those that report finished, so a move runs once it has been built and
 * passed to EnqueueMove.
 */
using System.Collections.Generic;
using UnityEngine;
namespace SylaLio.TimeExtension
{
    public class PMR
    {
        public Transform t;
        bool isLocal;
        /// <summary>
        /// oposition and orotation are the starting pose, captured in the space chosen by isLocal.
        /// </summary>
        Vector3 oposition, position;
        Quaternion orotation, rotation;
        float fromTime, targetTime;

        public bool Update()
        {
            // Reports finished when the Transform is gone, so the manager discards this move.
            if (!t)
                return true;
            // Fraction of the duration elapsed, e.g. from 10 to 12 at time 11 gives 0.5 before
            // easing. Lerp and Slerp clamp it to 0..1, so late frames land on the target.
            float amt = EaserExtension.Ease((Time.time - fromTime) / (targetTime - fromTime), EaseType.InOut, EaseFunc.Quart);
            if (isLocal) { t.localPosition = Vector3.Lerp(oposition, position, amt); t.localRotation = Quaternion.Slerp(orotation, rotation, amt); }
            else t.SetPositionAndRotation(
                Vector3.Lerp(oposition, position, amt),
                Quaternion.Slerp(orotation, rotation, amt)
            );
            // The frame that reaches targetTime writes the final pose and then reports done.
            return Time.time >= targetTime;
        }
        /// <summary>
        /// Restarts from the current pose and clock, so retargeting mid-move does not jump.
        /// </summary>
        public void ChangeTarget(Vector3 position, Quaternion rotation, float time, bool isLocal)
        {
            this.isLocal = isLocal;
            this.position = position; this.rotation = rotation;
            this.fromTime = Time.time; this.targetTime = fromTime + time;
            if (isLocal)
            {
                oposition = t.localPosition;
                orotation = t.localRotation;
            }
            else
            {
                oposition = t.position;
                orotation = t.rotation;
            }
        }
        public PMR(Transform t, Vector3 position, Quaternion rotation, float time, bool isLocal)
        {
            this.t = t;
            this.isLocal = isLocal;
            this.position = position; this.rotation = rotation;
            this.fromTime = Time.time; this.targetTime = fromTime + time;
            if (isLocal)
            {
                oposition = t.localPosition;
                orotation = t.localRotation;
            }
            else
            {
                oposition = t.position;
                orotation = t.rotation;
            }
        }
    }
    public class PMRS
    {
        public Transform t;
        bool isLocal;
        Vector3 oposition, position, oscale, scale;
        Quaternion orotation, rotation;
        float fromTime, targetTime;

        public bool Update()
        {
            if (!t)
                return true;
            float amt = EaserExtension.Ease((Time.time - fromTime) / (targetTime - fromTime), EaseType.InOut, EaseFunc.Quart);
            if (isLocal) { t.localPosition = Vector3.Lerp(oposition, position, amt); t.localRotation = Quaternion.Slerp(orotation, rotation, amt); }
            else t.SetPositionAndRotation(
                Vector3.Lerp(oposition, position, amt),
                Quaternion.Slerp(orotation, rotation, amt)
            );
            // Scale is always local, whatever isLocal says.
            t.localScale = Vector3.Lerp(oscale, scale, amt);
            return Time.time >= targetTime;
        }
        public void ChangeTarget(Vector3 position, Quaternion rotation, Vector3 scale, float time, bool isLocal)
        {
            this.isLocal = isLocal;
            this.position = position; this.rotation = rotation;
            this.fromTime = Time.time; this.targetTime = fromTime + time;
            // The scale start is read now, for the same jump-free retargeting as position.
            this.oscale = t.localScale; this.scale = scale;
            if (isLocal)
            {
                oposition = t.localPosition;
                orotation = t.localRotation;
            }
            else
            {
                oposition = t.position;
                orotation = t.rotation;
            }
        }
        public PMRS(Transform t, Vector3 position, Quaternion rotation, Vector3 scale, float time, bool isLocal)
        {
            this.t = t;
            this.isLocal = isLocal;
            this.position = position; this.rotation = rotation;
            this.fromTime = Time.time; this.targetTime = fromTime + time;
            this.oscale = t.localScale; this.scale = scale;
            if (isLocal)
            {
                oposition = t.localPosition;
                orotation = t.localRotation;
            }
            else
            {
                oposition = t.position;
                orotation = t.rotation;
            }
        }
    }
    public class MoveManager : Singleton<MoveManager>
    {
        /// <summary>
        /// Public lists of moves in progress; each move is removed on the frame its Update returns
        /// true.
        /// </summary>
        public List<PMR> pmr = new List<PMR>();
        public List<PMRS> pmrs = new List<PMRS>();
        public void EnqueueMove(PMR move)
        {
            pmr.Add(move);
        }
        public void EnqueueMove(PMRS move)
        {
            pmrs.Add(move);
        }
        void Update()
        {
            // RemoveAll calls each move's Update, advancing and pruning in one pass.
            pmr.RemoveAll(pose => pose.Update());
            pmrs.RemoveAll(pose => pose.Update());
        }
    }
}
