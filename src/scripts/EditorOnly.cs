using UnityEngine;

namespace SylaLio
{
	public class EditorOnly : MoreBehaviour
	{
		private void Awake()
		{
			#if UNITY_EDITOR
			#else
			Destroy (gameObject);
			#endif
		}
	}
}
