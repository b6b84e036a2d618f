/*
 * Animates the fill of the Image on the same object in a loop. Each sweep waits spacing seconds
 * and then runs over time seconds, and fillClockwise flips between sweeps, so the fill amount
 * rises and then falls (inverted when inverse is set). State lives in t (sweep progress), ts
 * (pause progress) and img.fillClockwise (which half of the cycle is running). OnEnable, OnDisable
 * and Start put these back into the resting state. Clearing animate lets the current cycle finish
 * at 2.5x speed and then stop at rest.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SylaLio {
    [RequireComponent(typeof(Image))]
    public class LoadingAnim : MonoBehaviour
    {
        public bool animate
        {
            get
            {
                return _animate;
            }
            set
            {
                _animate = value;
            }
        }
        Image img;
        public float time = .75f;
        public float spacing = .1f;
        [SerializeField]
        bool _animate = true;
        public bool reverse = false;
        public bool inverse = false;
        [HideInInspector]
        public float t;
        [HideInInspector]
        public float ts;

        private void Awake()
        {
            t = animate ? 0 : 1;
        }

        void OnEnable() {
            img = GetComponent<Image>();
            // Resting state: t at 1 with fillClockwise false. With animate set, the next Update
            // flips to a filling sweep, so every enable starts a fresh cycle.
            img.fillClockwise = false;
            t = 1;
            img.fillAmount = inverse ? 1 : 0;
        }

        void OnDisable() {
            // Disabling leaves the image at rest, so re-enabling starts a clean cycle.
            img.fillClockwise = false;
            t = 1;
            img.fillAmount = inverse ? 1 : 0;
        }

        public void Start()
        {
            img = GetComponent<Image>();

            if (!animate && t >= 1)
            {
                img.fillClockwise = false;
                t = 1;
                img.fillAmount = inverse ? 1 : 0;
            }
        }

        void Reverse()
        {
            if (img.fillMethod == Image.FillMethod.Horizontal || img.fillMethod == Image.FillMethod.Vertical)
            {
                // Horizontal and Vertical fills have two origins, so this swaps them. The radial
                // methods have four, and adding 2 picks the opposite one; for example, origin 1
                // becomes 3.
                img.fillOrigin = (img.fillOrigin + 1) % 2;
            }
            else
            {
                img.fillOrigin = (img.fillOrigin + 2) % 4;
            }
        }

        void Update()
        {

            // A sweep has ended: t restarts at 0, the direction flips, and the pause restarts
            // while animating. With animate off, this only runs after a filling sweep, so the
            // emptying half still plays before it stops.
            if (t >= 1f && (animate || img.fillClockwise))
            {
                t = 0f;
                ts = animate ? 0f : spacing;
                img.fillClockwise = !img.fillClockwise;
                if (reverse) Reverse();
                return;
            }
            else
            if (animate && ts < 1 && spacing > 0)
            {
                // Pause between sweeps: ts rises from 0 to 1 over spacing seconds while the fill
                // is held. A spacing of 0 skips the pause and avoids dividing by zero.
                ts = Mathf.Clamp01(ts + Time.deltaTime / spacing);
                return;
            }
            
            if (animate || t < 1 || img.fillClockwise)
            {
                // Advances the sweep over time seconds, or over time/2.5 (0.3 s at the default
                // 0.75) while winding down. A filling sweep maps t straight to fill and an
                // emptying one maps it to 1 - t; inverse flips the eased result.
                t = Mathf.Clamp01(t + Time.deltaTime / time * (animate ? 1f : 2.5f));
                float fill = img.fillClockwise ? t : 1f - t;
                img.fillAmount = inverse ? 1f - Easer.Ease(fill, EaseType.InOut, EaseFunc.Quart) : Easer.Ease(fill, EaseType.InOut, EaseFunc.Quart);
            }
        
        }
    }

}
