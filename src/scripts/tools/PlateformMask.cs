using UnityEngine;

namespace SylaLio {
	[System.Serializable]
	public class PlateformMask{
		public RuntimePlatform[] platforms;
		
		public bool IsConform(){		//Is the running platform one of the mask's
			return platforms!=null && System.Array.IndexOf(platforms, Application.platform)>=0;
		}
	}
}
