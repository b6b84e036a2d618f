/*
 * Keeps the attached camera rendering into a RenderTexture sized to the screen scaled by quality,
 * and binds that texture to the material property named by matValue. CheckSize runs on Start and
 * on every Update, in edit mode too. It builds a new texture only when the screen size differs
 * from the last one used. The renderTexture setter releases the camera's previous target before
 * swapping in the new one.
 */
using UnityEngine;

namespace SylaLio
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    public class RTMatchScreenSize : MoreBehaviour
    {

        public string matValue = "_Reflections";
        Camera camera;
        Vector2 lastSizeSet = Vector2.zero;
        [Range(0, 1)]
        public float quality = 1;
        public Material material;
        public RenderTexture renderTexture
        {
            get
            {
                if (!camera) camera = GetComponent<Camera>();
                return camera.targetTexture;
            }
            set
            {
                if (!camera) camera = GetComponent<Camera>();

                if (camera.targetTexture != null)
                {
                    camera.targetTexture.Release();
                }
                camera.targetTexture = value;
                if (material)
                {
                    // Reads back through the getter, so the material gets the texture just
                    // assigned to the camera.
                    material.SetTexture(matValue, renderTexture);
                }
            }
        }


        private void Start()
        {

            camera = GetComponent<Camera>();
            CheckSize();
        }

        private void Update()
        {
            CheckSize();
        }
        void CheckSize()
        {
            if (lastSizeSet != new Vector2(Screen.width, Screen.height))
            {
                lastSizeSet = new Vector2(Screen.width, Screen.height);
                // A 1920x1080 screen at quality 0.5 gives a 960x540 texture with no depth buffer.
                renderTexture =
                new RenderTexture(Mathf.RoundToInt(Screen.width * quality), Mathf.RoundToInt(Screen.height * quality), 0);
            }
        }
    }
}
