/*
 * Invokes onEvent each time this component or its GameObject becomes inactive, including just
 * before destruction.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SylaLio
{
    public class OnDisableEvent : MonoBehaviour
    {
        public UnityEvent onEvent;
        private void OnDisable()
        {
            this.onEvent.Invoke();
        }
    }
}
