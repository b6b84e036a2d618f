/*
 * Invokes onEvent once when Awake runs, even if this component starts disabled.
 */
using UnityEngine;
using UnityEngine.Events;
namespace SylaLio
{
	public class OnAwakeEvent : MonoBehaviour
	{
		public UnityEvent onEvent;
		private void Awake()
		{
			this.onEvent.Invoke();
		}
	}
}
