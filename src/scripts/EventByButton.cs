/*
 * Invokes UnityEvents for a named Input button's press, hold and release, and can fire up once at
 * Start so listeners begin in the released state.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SylaLio
{
	public class EventByButton : MonoBehaviour
	{
		public string input = string.Empty;
		public UnityEvent down;
		public UnityEvent pressed;
		public UnityEvent up;
		public bool callUpOnStart = true;
		// Use this for initializaction
		void Start()
		{
			if (this.callUpOnStart)
			{
				this.up.Invoke();

			}
		}

		// Update is called once per frame
		private void Update()
		{
			if (string.IsNullOrEmpty(this.input))
			{
				return;
			}
			// The three checks are independent, so the press frame fires both down and pressed.
			if (Input.GetButtonDown(this.input))
			{
				this.down.Invoke();
			}
			if (Input.GetButtonUp(this.input))
			{
				this.up.Invoke();
			}
			if (Input.GetButton(this.input))
			{
				this.pressed.Invoke();
			}
		}
	}
}
