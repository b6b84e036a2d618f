/*
 * Lists the rates at which ScriptOrganizer can raise batches and FrequencedBehaviour can receive
 * its event; lapse converts each rate into seconds between calls.
 */
using UnityEngine;

namespace SylaLio
{
    public enum FrameFrequency
    {
        none,
        oncePerSecond,
        twicePerSecond,
        fivePerSecond,
        tenPerSecond,
        lateUpdate
    }
    public static class FrameFrequencyExtensions
    {
        /// <summary>
        /// Lapse according to frequency
        /// </summary>
        public static float lapse(this FrameFrequency frequency)
        {
            switch (frequency)
            {
                case FrameFrequency.none:
                    // none maps to one second, the same as oncePerSecond.
                    return 1f;
                case FrameFrequency.oncePerSecond:
                    return 1f;
                case FrameFrequency.twicePerSecond:
                    return 0.5f;
                case FrameFrequency.fivePerSecond:
                    return 0.2f;
                case FrameFrequency.tenPerSecond:
                    return 0.1f;
                case FrameFrequency.lateUpdate:
                    // lateUpdate fires every frame, so its lapse is one target frame, 1/60 at a
                    // targetFrameRate of 60, or the last unscaled frame time when no positive
                    // target is set.
                    return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : Time.unscaledDeltaTime;
                default:
                    return 0.3f;
            }
        }
    }

}
