using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a new engine: every object destroyed, time, input and prefs as at a new start.
public abstract class Scene : IDisposable
{
	/// <summary>
	/// All tests use one engine, so they run one at a time and each resets it at both ends.
	/// </summary>
	protected Scene() { Engine.Reset(); }
	public void Dispose() { Engine.Reset(); }

	protected static void Step(int frames = 1, float dt = 1f / 60f) { for (int i = 0; i < frames; i++) Engine.Step(dt); }
	/// <summary>
	/// Stops at the first summed time not below seconds, so float rounding can add a frame.
	/// </summary>
	protected static void Seconds(float seconds, float dt = 1f / 60f) { for (float t = 0; t < seconds; t += dt) Engine.Step(dt); }
	protected static T Make<T>(string name = null, Transform parent = null) where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name);
		if (parent != null) go.transform.SetParent(parent, false);
		// Every object already has a Transform, which AddComponent cannot add again.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
