/*
 * Removes this component, but not its GameObject, when Start runs.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SylaLio
{
    public class EditorAction : MoreBehaviour
    {

        public UnityEvent onStart;
        void Start()
        {
            Destroy(this);

        }

    }
}
