/*
 * At Start, if matToSet is set and targetPlatforms.IsConform() returns true, replaces every
 * material slot with matToSet. This covers the MeshRenderer on this object and on all its
 * descendants, walked depth-first.
 */
using UnityEngine;

namespace SylaLio
{
	public class SetMaterialRecursive : MonoBehaviour {
		public PlateformMask targetPlatforms;
		public Material matToSet;

		void Start () {
			if (matToSet != null && targetPlatforms.IsConform ()) {
				SetMat (transform);
			}
		}

		[ContextMenu("SetMaterial")]
		public void SetMat (Transform t) {
			MeshRenderer mr = t.GetComponent<MeshRenderer>();

			if (mr)
			{
				// Reading materials gives per-renderer instances. The array is filled and assigned
				// back, because changing the returned array alone does not reach the renderer.
				Material[] mats = mr.materials;
				for(int i = 0; i < mr.materials.Length; i++)
				{
					mats[i] = matToSet;
				}
				mr.materials = mats;
			}

			// Children are visited even when this object has no MeshRenderer.
			foreach (Transform child in t) {
				SetMat (child);
			}
		}

		void Update () {
		}

	}
}
