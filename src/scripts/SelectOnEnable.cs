/*
 * Each time it is enabled, makes toSelect the EventSystem's current selection; a null toSelect
 * clears the selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SylaLio
{
    public class SelectOnEnable : MoreBehaviour
    {
        public GameObject toSelect;

        void OnEnable()
        {
           EventSystem.current.SetSelectedGameObject(toSelect);

        }



    }
}
