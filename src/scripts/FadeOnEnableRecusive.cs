/*
 * Calls FadeToRecursive on this transform with target 1 when enabled and 0 when disabled.
 */
using UnityEngine;
namespace SylaLio
{
	public class FadeOnEnableRecusive : MonoBehaviour
	{

		void Awake()
		{
			transform.FadeToRecursive(this.enabled ? 1 : 0, 0f, 0, true, true, true, true);
		}
		void OnEnable()
		{
			transform.FadeToRecursive(1, .3f, 0, true, true, true, true);

		}
		void OnDisable()
		{
			// Inside OnDisable, enabled is false only when this component itself was disabled, so
			// deactivating the GameObject skips the fade-out.
			if (!this.enabled && this.gameObject.activeInHierarchy)
			{
				transform.FadeToRecursive(0, .3f, 0, true, true, true, true);
			}
		}

	}
}
