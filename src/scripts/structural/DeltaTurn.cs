using UnityEngine;

namespace SylaLio
{
    [ExecuteInEditMode]
    public class DeltaTurn : MonoBehaviour {
        public Vector3 rot;
        public Space space;
        // Start is called before the first frame update
        void Start () {

        }

        // Will be called after all regular updates have finished
        void LateUpdate () {
            // rot is in degrees per second on each axis. This also runs in the editor.
            transform.Rotate (Time.deltaTime * rot, space);
        }
    }
}
