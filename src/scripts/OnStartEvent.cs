/*
 * Invokes onEvent once, at Start, before the component's first Update.
 */
using UnityEngine;
using UnityEngine.Events;
namespace SylaLio
{
	public class OnStartEvent : MonoBehaviour
	{
		public UnityEvent onEvent;
		void Start()
		{
			this.onEvent.Invoke();
		}
	}
}
