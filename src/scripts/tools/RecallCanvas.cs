/*
 * Nudges the CanvasScaler's referencePixelsPerUnit. Once, after ticks frames from Start, it adds
 * 0.001 and calls Canvas.ForceUpdateCanvases. With constantRecall set, it also changes the value
 * every Update, alternating −0.001 and +0.001.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SylaLio
{
    [RequireComponent(typeof(CanvasScaler))]
    public class RecallCanvas : MonoBehaviour {
        [Min(0)]
        public int ticks = 4;
        public bool constantRecall;
        bool tilt;

        void Awake () {
        }

        void Start () {

            // A ticks value of 0 skips the one-time nudge entirely.
            if (ticks > 0) {
                StartCoroutine (WaitTicks ());
            }
        }

        IEnumerator WaitTicks () {
            for (int i = 0; i < ticks; i++) {
                yield return null;
            }

            // The one-time +0.001 is never taken back.
            this.GetComponent<CanvasScaler> ().referencePixelsPerUnit += 0.001f;

            Canvas.ForceUpdateCanvases ();
        }

        // Update is called once per frame
        void Update () {
            if (!constantRecall)
                return;
            
            CanvasScaler c = GetComponent<CanvasScaler>();
            if (tilt)
                c.referencePixelsPerUnit = c.referencePixelsPerUnit + 0.001f;
            else
                c.referencePixelsPerUnit = c.referencePixelsPerUnit - 0.001f;
            // Flipping tilt each frame makes the changes cancel every two frames, so the value
            // wobbles by 0.001 without drifting.
            tilt = !tilt;
        }
    }
}
