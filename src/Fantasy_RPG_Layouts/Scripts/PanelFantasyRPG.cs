/*
 * Keeps a set of other objects active exactly while this component is enabled, switching all of
 * them on in OnEnable and off in OnDisable.
 */
using UnityEngine;

namespace BrataVex.FantasyRPG
{
    public class PanelFantasyRPG : MonoBehaviour
    {

        [SerializeField]
        GameObject[] otherPanels;

        public void OnEnable()
        {
            for (int i = 0; i < otherPanels.Length; i++)
            {
                otherPanels[i].SetActive(true);
            }
        }

        public void OnDisable()
        {
            for (int i = 0; i < otherPanels.Length; i++)
            {
                otherPanels[i].SetActive(false);
            }
        }
    }
}
