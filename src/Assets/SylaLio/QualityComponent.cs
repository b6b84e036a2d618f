/*
 * Applies display and timing settings each time the component is enabled: resolution or
 * full-screen mode, target frame rate, vSync count and sleep timeout. The SetFps overloads store a
 * new rate and rerun OnEnable at once, but only while the component is enabled. OnEnable is also
 * marked as the Apply button.
 */
using UnityEngine;

namespace SylaLio
{
    public class QualityComponent : MonoBehaviour
    {
        public int fps = 24;
        public int sleepTimeout;
        public int vSync;
        public bool neverSleep;
        public ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        [Header("Standalone only")]
        public Vector2Int screenSize = Vector2Int.zero;
        public bool fullScreen;
        public void SetFps(int fps)
        {
            this.fps = fps;
            if (enabled) OnEnable();
        }
        public void SetFps(float fps)
        {
            // RoundToInt takes the nearest whole rate, so 29.6 becomes 30.
            this.fps = Mathf.RoundToInt(fps);
            if (enabled) OnEnable();
        }

        public void SetScreenRatio(float percent)
        {
        }

        [Button("Apply")]
        void OnEnable()
        {
            // A zero screenSize keeps the current resolution and only sets full-screen mode; a
            // nonzero size also passes fps as the preferred refresh rate.
            if (screenSize != Vector2Int.zero)
            {
                Screen.SetResolution(screenSize.x, screenSize.y, fullScreen, fps);
            }
            else
            {
                Screen.fullScreen = fullScreen;
            }
            
            Debug.Log("Screen resolution : " + Screen.width + "x" + Screen.height, gameObject);
            Application.targetFrameRate = fps;
            QualitySettings.vSyncCount = vSync;
            Screen.sleepTimeout = sleepTimeout;
            // neverSleep overrides the sleepTimeout value assigned just above.
            if (neverSleep)
            {
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }
        }
    }
}
