/*
 * Invokes at most one UnityEvent per frame for a KeyCode, checking release, then press, then hold,
 * so the press frame fires onDown but not whileDown.
 */
using UnityEngine;
using UnityEngine.Events;
namespace SylaLio
{
	public class EventOnKey : MoreBehaviour
	{
		public KeyCode key;
		public UnityEvent onUp;
		public UnityEvent onDown;
		public UnityEvent whileDown;
		private void Update()
		{
			if (Input.GetKeyUp(this.key))
			{
				this.onUp.Invoke();
			}
			else if(Input.GetKeyDown(key))
			{
				this.onDown.Invoke();
			}
			else if (Input.GetKey(this.key))
			{
				this.whileDown.Invoke();
			}
		}

	}
}
