/*
 * Invokes at most one UnityEvent per frame for a named Input button. The else-if order checks
 * release first, so the press frame fires onDown but not whileDown.
 */
using UnityEngine;
using UnityEngine.Events;
namespace SylaLio
{
	public class EventOnInput : MoreBehaviour
	{
		public string input;
		public UnityEvent onUp;
		public UnityEvent onDown;
		public UnityEvent whileDown;
		private void Update()
		{
			if (string.IsNullOrEmpty(this.input))
			{
				return;
			}
			if (Input.GetButtonUp(this.input))
			{
				this.onUp.Invoke();
			}
			else if (Input.GetButtonDown(input))
			{
				this.onDown.Invoke();
			}
			else if (Input.GetButton(this.input))
			{
				this.whileDown.Invoke();
			}
		}

	}
}
