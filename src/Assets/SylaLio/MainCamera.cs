/*
 * Publishes, through the static camera field, the Camera of the object that Singleton keeps as
 * Instance, with dontDestroyOnLoad turned off before the base Awake runs.
 */
using UnityEngine;

namespace SylaLio
{
    [RequireComponent(typeof(Camera))]
    public class MainCamera : Singleton<MainCamera>
    {
        public static Camera camera;
        protected override void Awake()
        {
            dontDestroyOnLoad = false;
            base.Awake();
            if (this == Instance)
            {
                MainCamera.camera = GetComponent<Camera>();
            }
        }
    }
}
