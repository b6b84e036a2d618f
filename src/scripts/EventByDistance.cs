/*
 * Tracks whether target lies within minRange and maxRange of this object, measured in local space.
 * Each LateUpdate invokes onEnter or onExit when that state changes, and onStayIn or onStayOut
 * otherwise.
 */
using UnityEngine;
using UnityEngine.Events;


namespace SylaLio
{
	public class EventByDistance : MoreBehaviour
	{

		public unityEvent onExit;
		public unityEvent onEnter;
		public unityEvent onStayIn;
		public unityEvent onStayOut;
		[Tooltip("distance in local space")]
		public float maxRange = 1f;
		[Tooltip("distance in local space")]
		public float minRange = 0f;
		public bool ignoreAtInit = true;
		bool inZone = false;
		public Transform target;
		// Use this for initialization
		void Start()
		{
			if (!this.target)
			{
				return; 
			}
			// Seeding inZone keeps the first LateUpdate from reporting a change; ignoreAtInit then
			// decides whether the starting state is announced.
			this.inZone = this.isInZone;
			if (!this.ignoreAtInit)
			{
				if (this.inZone)
				{
					this.onEnter.Invoke();

				}
				else
				{
					this.onExit.Invoke();
				}
			}
		}
		public bool isInZone
		{
			get
			{
				return (Vector.Gap(this.ToLocalPoint(this.target.position), this.transform.localPosition)).GreaterThan(this.minRange) &&
						(Vector.Gap(this.ToLocalPoint(this.target.position), this.transform.localPosition)).LesserThan(this.maxRange);
			}
		}
		void LateUpdate()
		{
			if (!this.target)
			{
				return;
			}
			if (this.inZone != this.isInZone)
			{
				// A change frame fires only enter or exit, never a stay event.
				this.inZone = !this.inZone;
				if (this.inZone)
				{
					this.onEnter.Invoke();

				}
				else
				{
					this.onExit.Invoke();
				}
			}
			else
			{
				if (this.inZone)
				{
					this.onStayIn.Invoke();

				}
				else
				{
					this.onStayOut.Invoke();
				}
			}
		}

	}
}
