/*
 * Extension methods that change a GameObject's active state after a delay by awaiting Task.Delay,
 * and that clone an object under the same parent with the same local pose. MoreBehaviour wraps
 * these calls and the Transform's position and axes in instance members, so callers reach them
 * through a single component. The delayed setters return without blocking, and the state change
 * happens once the delay has elapsed.
 */
using UnityEngine;
using System.Threading.Tasks;

namespace SylaLio
{
    public static class BehaviourExtensions
    {
        public async static Task SetActive(this GameObject go, bool value, float time)
        {
            // The delay is time seconds rounded to whole milliseconds, so 0.25 becomes 250 ms and
            // 0.0004 becomes 0. Task.Delay rejects values below -1, so a time under about -0.0015
            // throws, and -0.001 (that is, -1 ms) waits indefinitely.
            await Task.Delay(Mathf.RoundToInt(time * 1000f));
            go.SetActive(value);
        }
        public async static Task SetActive(this Transform transform, bool value, float time)
        {
            await Task.Delay(Mathf.RoundToInt(time * 1000f));
            transform.gameObject.SetActive(value);
        }

        public static GameObject Duplicate(this Transform transform)
        {
            // Instantiate with a parent places the clone by world position and rotation. The next
            // two lines then copy the source's local position and rotation as well, so both the
            // world and the local values match the original.
            Transform tr = GameObject.Instantiate(transform.gameObject, transform.position, transform.rotation, transform.parent).transform;
            tr.localPosition = transform.localPosition;
            tr.localRotation = transform.localRotation;
            return tr.gameObject;
        }

        public static GameObject Duplicate(this GameObject go)
        {
            Transform tr = GameObject.Instantiate(go, go.transform.position, go.transform.rotation, go.transform.parent).transform;
            tr.localPosition = go.transform.localPosition;
            tr.localRotation = go.transform.localRotation;
            return tr.gameObject;
        }

        public static T Duplicate<T>(this T behaviour) where T : MonoBehaviour
        {
            // GetComponent<T> returns the first T on the clone. If the source object carries
            // several T components, the result may not be the counterpart of behaviour.
            T dup = GameObject.Instantiate(behaviour.gameObject, behaviour.transform.position, behaviour.transform.rotation, behaviour.transform.parent).GetComponent<T>();
            dup.transform.localPosition = behaviour.transform.localPosition;
            dup.transform.localRotation = behaviour.transform.localRotation;
            return dup;
        }
    }

    public class MoreBehaviour : MonoBehaviour
    {

        public void Log(string msg)
        {
            Debug.Log(msg);
        }

        public void ToggleActiveState()
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }

        public void SetActive(bool value, float time)
        {
            // The Task from the extension is not awaited, so this returns at once and the object
            // switches after time seconds.
            gameObject.SetActive(value, time);
        }
        public void SetActive(float time)
        {
            gameObject.SetActive(true, time);
        }
        public void SetInactive(float time)
        {
            gameObject.SetActive(false, time);
        }

        public void SetUniformScale(float s)
        {
            transform.localScale = new Vector3(s, s, s);
        }

        public Vector3 position
        {
            get
            {
                return transform.position;
            }
            set
            {
                transform.position = value;
            }
        }

        public Vector3 localPosition
        {
            get
            {
                return transform.localPosition;
            }
            set
            {
                transform.localPosition = value;
            }
        }

        public Vector3 forward
        {
            get
            {
                return transform.forward;
            }
        }
        /// <summary>
        /// backward, left and down are the negated forward, right and up axes in world space.
        /// </summary>
        public Vector3 backward
        {
            get
            {
                return -transform.forward;
            }
        }
        public Vector3 right
        {
            get
            {
                return transform.right;
            }
        }
        public Vector3 left
        {
            get
            {
                return -transform.right;
            }
        }
        public Vector3 up
        {
            get
            {
                return transform.up;
            }
        }
        public Vector3 down
        {
            get
            {
                return -transform.up;
            }
        }

        /// <summary>
        /// Each local variant passes the matching world axis, or its negation, through
        /// transform.ToLocalDirection.
        /// </summary>
        public Vector3 forwardLocal
        {
            get
            {
                return transform.ToLocalDirection(transform.forward);
            }
        }
        public Vector3 backwardLocal
        {
            get
            {
                return transform.ToLocalDirection(-transform.forward);
            }
        }
        public Vector3 rightLocal
        {
            get
            {
                return transform.ToLocalDirection(transform.right);
            }
        }
        public Vector3 leftLocal
        {
            get
            {
                return transform.ToLocalDirection(-transform.right);
            }
        }
        public Vector3 upLocal
        {
            get
            {
                return transform.ToLocalDirection(transform.up);
            }
        }
        public Vector3 downLocal
        {
            get
            {
                return transform.ToLocalDirection(-transform.up);
            }
        }
    }
}
