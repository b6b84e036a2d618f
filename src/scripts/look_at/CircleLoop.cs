using UnityEngine;

namespace SylaLio
{
    public class CircleLoop : MonoBehaviour
    {
        public float speed = 360;
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            // Orbits the parent's position around world up at speed degrees per second. Needs a
            // parent transform.
            transform.RotateAround(transform.parent.position, Vector3.up, Time.deltaTime * speed);
        }
    }
}
