/*
 * Invokes onEvent every Update; with disable set, it fires once and the component then disables
 * itself until re-enabled.
 */
using UnityEngine;
using UnityEngine.Events;
namespace SylaLio
{
	public class OnUpdateEvent : MonoBehaviour
	{
		public UnityEvent onEvent;
        public bool disable;
        private void Update()
		{
            this.onEvent.Invoke();
            if (this.disable)
            {
                this.enabled = false;
            }
        }
	}
}
