/*
 * Switches the listed Behaviours whenever this component is enabled or disabled, in edit mode as
 * well as play mode. OnEnable handles the Come lists and OnDisable handles the Exit lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SylaLio {
   
    [ExecuteInEditMode]
    public class DisEnableWithObject : MonoBehaviour
    {

        public List<Behaviour> DisableOnCome;
        public List<Behaviour> DisableOnExit;
        public List<Behaviour> EnableOnCome;
        public List<Behaviour> EnableOnExit;



     
        void OnEnable()
        {
            // Disabling runs before enabling, so a Behaviour that appears in both lists ends up
            // enabled.
            foreach (Behaviour bh in this.DisableOnCome)
            {
                bh.enabled = false;
            }
            foreach (Behaviour bh in this.EnableOnCome)
            {
                bh.enabled = true;
            }

        }
        void OnDisable()
        {
            foreach (Behaviour bh in this.DisableOnExit)
            {
                bh.enabled = false;
            }
            foreach (Behaviour bh in this.EnableOnExit)
            {
                bh.enabled = true;
            }

        }
    }
}
