/*
 * Provides global static events for update phases, camera rendering, fixed-rate ticks and one
 * batch tick whose rate is configurable. All of them are raised by a single ScriptOrganizer
 * component kept across scene loads. The events are cleared at subsystem registration, and
 * Initialize creates the hosting object if none is registered. Update raises the timed ticks
 * before preUpdate, update and postUpdate. LateUpdate raises lateUpdate, postLateUpdate and, for
 * the lateUpdate setting, batches. Camera callbacks from both the built-in and scriptable render
 * pipelines feed preRender and postRender.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SylaLio
{
    public class ScriptOrganizer : MonoBehaviour
    {
        /// <summary>
        /// Inspector setting; Update copies it into the static batchesFrequency every frame, and
        /// the tick handlers compare against that copy.
        /// </summary>
        public FrameFrequency batchFrequency = FrameFrequency.tenPerSecond;

        /// <summary>
        /// Subscribers add handlers to these static events directly; each one is invoked only when
        /// it is non-null.
        /// </summary>
        public static FrameEvent preUpdate;
        public static FrameEvent update;
        public static FrameEvent postUpdate;
        public static FrameEvent lateUpdate;
        public static FrameEvent postLateUpdate;
        public static FrameEvent preRender;
        public static FrameEvent postRender;
        public static FrameEvent oncePerSecond;
        public static FrameEvent twicePerSecond;
        public static FrameEvent fivePerSecond;
        public static FrameEvent tenPerSecond;
        public static FrameEvent batches;
        static FrameFrequency batchesFrequency = FrameFrequency.tenPerSecond;



        /// <summary>
        /// SubsystemRegistration runs before any scene loads, so clearing here drops handlers that
        /// static fields would otherwise keep between play sessions when statics are not reloaded.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        static void Init()
        {
            tenPerSecond = null;
            fivePerSecond = null;
            twicePerSecond = null;
            oncePerSecond = null;
            postRender = null;
            preRender = null;
            postLateUpdate = null;
            lateUpdate = null;
            postUpdate = null;
            update = null;
            preUpdate = null;
            batches = null;
        }

        static ScriptOrganizer instance;
        /// <summary>
        /// The plain attribute runs after the first scene loads, and the null check avoids creating
        /// a second object when one is already registered.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        static void Initialize()
        {
            if (instance == null)
            {

                instance = new GameObject("ScriptOrganizer").AddComponent<ScriptOrganizer>();
                DontDestroyOnLoad(instance.gameObject);
            }
        }

        private void Awake()
        {
            // A second copy hands its batchFrequency to the registered instance and then destroys
            // only this component, not its GameObject.
            if (instance != null && instance != this)
            {
                instance.batchFrequency = batchFrequency;
                Destroy(this);
            }
            else
            {
                instance = this;
            }

        }

        float oncePerSecondStamp;
        float twicePerSecondStamp;
        float fivePerSecondStamp;
        float tenPerSecondStamp;
        private void Update()
        {
            // The copy runs every frame, so inspector changes on the instance take effect without
            // any other hook.
            batchesFrequency = batchFrequency;
            HandlePerSecondCalls();
            if (preUpdate != null) preUpdate.Invoke();
            if (update != null) update.Invoke();
            if (postUpdate != null) postUpdate.Invoke();
        }

        /// <summary>
        /// Both the built-in Camera callbacks and the RenderPipelineManager events are hooked, and
        /// the active pipeline decides which ones fire; OnDisable removes the same four handlers.
        /// </summary>
        private void OnEnable()
        {
            Camera.onPreRender += StandardPipeline_beginCameraRendering;
            Camera.onPostRender += StandardPipeline_endCameraRendering;
            RenderPipelineManager.beginCameraRendering += RenderPipelineManager_beginCameraRendering;
            RenderPipelineManager.endCameraRendering += RenderPipelineManager_endCameraRendering;
        }

        private void OnDisable()
        {
            Camera.onPreRender -= StandardPipeline_beginCameraRendering;
            Camera.onPostRender -= StandardPipeline_endCameraRendering;
            RenderPipelineManager.beginCameraRendering -= RenderPipelineManager_beginCameraRendering;
            RenderPipelineManager.endCameraRendering -= RenderPipelineManager_endCameraRendering;
        }

        private void LateUpdate()
        {
            if (lateUpdate != null) lateUpdate.Invoke();
            if (postLateUpdate != null) postLateUpdate.Invoke();
            if (batches != null && batchesFrequency == FrameFrequency.lateUpdate)
                batches.Invoke();
        }

        private void StandardPipeline_beginCameraRendering(Camera camera)
        {
            // Only enabled cameras count; with several enabled cameras, preRender and postRender
            // fire once per camera.
            if (camera.enabled)
                OnPreRender();
        }

        private void RenderPipelineManager_beginCameraRendering(ScriptableRenderContext context, Camera camera)
        {
            if (camera.enabled)
                OnPreRender();
        }

        private void OnPreRender()
        {
            if (preRender != null) preRender.Invoke();
        }

        private void RenderPipelineManager_endCameraRendering(ScriptableRenderContext context, Camera camera)
        {
            if (camera.enabled)
                OnPostRender();
        }

        private void StandardPipeline_endCameraRendering(Camera camera)
        {
            if (camera.enabled)
                OnPostRender();
        }

        private void OnPostRender()
        {
            if (postRender != null) postRender.Invoke();
        }

        void HandlePerSecondCalls()
        {
            // Stamps advance by a fixed step instead of jumping to the current time, so ticks stay
            // on a regular grid. After a stall, they run once per frame until they catch up: from
            // a stamp of 0 at time 3.5, oncePerSecond fires on three frames in a row.
            if (Time.unscaledTime - oncePerSecondStamp >= 1)
            {
                oncePerSecondStamp += 1;
                if (oncePerSecond != null) oncePerSecond.Invoke();
                // batches rides on whichever fixed tick matches batchesFrequency; with none, no
                // branch here or in LateUpdate raises it.
                if (batches != null && batchesFrequency == FrameFrequency.oncePerSecond)
                    batches.Invoke();
            }
            if (Time.unscaledTime - twicePerSecondStamp >= 0.5f)
            {
                twicePerSecondStamp += 0.5f;
                if (twicePerSecond != null) twicePerSecond.Invoke();
                if (batches != null && batchesFrequency == FrameFrequency.twicePerSecond)
                    batches.Invoke();
            }

            if (Time.unscaledTime - fivePerSecondStamp >= 0.2f)
            {
                fivePerSecondStamp += 0.2f;
                if (fivePerSecond != null) fivePerSecond.Invoke();
                if (batches != null && batchesFrequency == FrameFrequency.fivePerSecond)
                    batches.Invoke();
            }

            if (Time.unscaledTime - tenPerSecondStamp >= 0.1f)
            {
                tenPerSecondStamp += 0.1f;
                if (tenPerSecond != null) tenPerSecond.Invoke();
                if (batches != null && batchesFrequency == FrameFrequency.tenPerSecond)
                    batches.Invoke();
            }
        }
    }
}
