/*
 * Flips isIn on each press of a named Input button and invokes onEnter or onExit to match. DoEnter
 * and DoExit set isIn directly but fire only on a real change, and Start can announce the initial
 * state.
 */
using UnityEngine;
using UnityEngine.Events;
namespace SylaLio
{
	public class ToggleEventOnInput : MoreBehaviour
	{
		public bool callOnStart = true;
		public string input;
		public UnityEvent onEnter;
		public UnityEvent onExit;
		public bool isIn;
		private void Start()
		{
			// With callOnStart set, listeners receive an event matching the serialized isIn value.
			if (!this.callOnStart) return;
			if (this.isIn)
			{
				this.onEnter.Invoke();
			}
			else
			{
				this.onExit.Invoke();
			}
		}
		private void Update()
		{
			if (string.IsNullOrEmpty(this.input))
			{
				return;
			}

			if (Input.GetButtonDown(this.input))
			{
				Debug.Log("Button".red());
				this.isIn = !this.isIn;
				if (this.isIn)
				{
					this.onEnter.Invoke();
				}
				else
				{
					this.onExit.Invoke();

				}
				
			}
			
		}
		[Button("DoExit")]
		public void DoExit()
		{
			if (!this.isIn)
			{
				return;
			}
			this.isIn = false;
			this.onExit.Invoke();
		}
		[Button("DoEnter")]
		public void DoEnter()
		{
			if (this.isIn)
			{
				return;
			}
			this.isIn = true;
			this.onEnter.Invoke();
		}
	}
}
