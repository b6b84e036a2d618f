/*
 * Invokes onEvent when this component is destroyed, including when its GameObject or scene is
 * unloaded.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SylaLio
{
    public class OnDestroyEvent : MonoBehaviour
    {
        public UnityEvent onEvent;

        private void OnDestroy()
        {
            this.onEvent.Invoke();
        }
    }
}
