// Part of the stand-in for the Unity engine (stubs/UnityEngine): not the engine, but own code written from
// the project's callers. Events with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase<TAction> where TAction : Delegate
	{
		readonly List<TAction> listeners = new List<TAction>();
		public void AddListener(TAction call) => listeners.Add(call);
		protected TAction[] Calls => listeners.ToArray();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase<UnityAction>
	{
		/// <summary>
		/// Runtime listeners only; Unity also calls inspector-set ones.
		/// </summary>
		public void Invoke() { foreach (var call in Calls) call(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
	{
		public void Invoke(T0 arg0) { foreach (var call in Calls) call(arg0); }
	}
}
