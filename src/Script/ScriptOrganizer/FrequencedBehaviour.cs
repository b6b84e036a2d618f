/*
 * Base component whose OnEvent is called at the rate chosen by frameFrequency, by subscribing to
 * the matching ScriptOrganizer static event while enabled. OnEnable subscribes and OnDisable
 * unsubscribes for the current value, and the property setter moves the subscription when the
 * value changes. none subscribes to nothing. Subclasses override OnEvent; overrides of OnEnable or
 * OnDisable must call the base versions, or the subscription is skipped.
 */
using UnityEngine;

namespace SylaLio
{
    /// <summary>
    /// This class implements an event which can be choosen to be anything between none and a lateupdate, depending on its UpdateFrequency
    /// </summary>
    public class FrequencedBehaviour : MonoBehaviour
    {
        [SerializeField]
        private FrameFrequency ff = FrameFrequency.none;
        public FrameFrequency frameFrequency
        {
            get
            {
                return ff;
            }
            set
            {
                // Logs on every assignment, even when the value is unchanged.
                Debug.Log("Setting FrameFrequency " + ff + " -> " + value);
                if (ff != value)
                {
                    // The old handler comes off before ff changes, because Unreg needs the old
                    // value to pick the event; while disabled, nothing is added, and OnEnable
                    // later subscribes with the new value.
                    Unreg(ff);
                    if (isActiveAndEnabled) Reg(value);
                    ff = value;
                }
            }
        }

        private void Unreg(FrameFrequency value)
        {
            switch (value)
            {
                case FrameFrequency.none:
                    break;
                case FrameFrequency.oncePerSecond:
                    ScriptOrganizer.oncePerSecond -= OnEvent;
                    break;
                case FrameFrequency.twicePerSecond:
                    ScriptOrganizer.twicePerSecond -= OnEvent;
                    break;
                case FrameFrequency.fivePerSecond:
                    ScriptOrganizer.fivePerSecond -= OnEvent;
                    break;
                case FrameFrequency.tenPerSecond:
                    ScriptOrganizer.tenPerSecond -= OnEvent;
                    break;
                case FrameFrequency.lateUpdate:
                    // lateUpdate is served by postLateUpdate, so these handlers run after
                    // ScriptOrganizer's lateUpdate subscribers in the same frame.
                    ScriptOrganizer.postLateUpdate -= OnEvent;
                    break;
            }
        }

        private void Reg(FrameFrequency value)
        {
            switch (value)
            {
                case FrameFrequency.none:
                    break;
                case FrameFrequency.oncePerSecond:
                    ScriptOrganizer.oncePerSecond += OnEvent;
                    break;
                case FrameFrequency.twicePerSecond:
                    ScriptOrganizer.twicePerSecond += OnEvent;
                    break;
                case FrameFrequency.fivePerSecond:
                    ScriptOrganizer.fivePerSecond += OnEvent;
                    break;
                case FrameFrequency.tenPerSecond:
                    ScriptOrganizer.tenPerSecond += OnEvent;
                    break;
                case FrameFrequency.lateUpdate:
                    ScriptOrganizer.postLateUpdate += OnEvent;
                    break;
            }
        }
        public virtual void OnEnable()
        {
            Reg(ff);
        }
        public virtual void OnDisable()
        {
            Unreg(ff);
        }
        /// <summary>
        /// Empty by default; subclasses put their periodic work here.
        /// </summary>
        protected virtual void OnEvent()
        {

        }
    }
}
