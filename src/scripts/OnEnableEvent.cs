/*
 * Invokes onEvent each time this component becomes active, including right after Awake on first
 * activation.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SylaLio
{
    public class OnEnableEvent : MonoBehaviour
    {
        public UnityEvent onEvent;
        private void OnEnable()
        {
            this.onEvent.Invoke();
        }
    }
}
