using UnityEngine;

namespace SylaLio
{
    public class DestroyAfterSeconds : MonoBehaviour
    {

        public float delay = 1;

        // Start is called before the first frame update
        void Start()
        {
            // The delay counts from Start, and the whole GameObject is destroyed.
            Destroy(gameObject, delay);
        }

        // Update is called once per frame
        void Update()
        {

        }


    }
}
