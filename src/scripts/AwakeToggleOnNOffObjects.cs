/*
 * In Awake, activates and then deactivates each element, so each one runs its activation callbacks
 * once and ends up inactive.
 */
using UnityEngine;

namespace SylaLio
{
	public class AwakeToggleOnNOffObjects : MonoBehaviour
	{
		public GameObject[] elements;
        private void Awake()
        {
			foreach (GameObject go in this.elements)
            {
				go.SetActive(true);
				go.SetActive(false);
            }
        }
	
	}
}
