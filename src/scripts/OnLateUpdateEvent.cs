/*
 * Invokes onEvent every LateUpdate; with disable set, it fires once and then the component turns
 * itself off.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SylaLio
{
	public class OnLateUpdateEvent : MonoBehaviour
	{
		public UnityEvent onEvent;
		public bool disable;
		private void LateUpdate()
		{
			this.onEvent.Invoke();
			if (this.disable)
			{
				this.enabled = false;
			}
		}
	}
}
