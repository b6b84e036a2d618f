/*
 * Pages through the child objects of panelTransform one at a time, showing only the current one
 * and naming it in a title text. Start gathers the children, hides them all, shows the first, sets
 * isReady and refreshes the controls. After that, the on-screen arrow buttons and the left and
 * right arrow keys call Click_Prev and Click_Next, which swap the active panel and call
 * CheckControl to update the title and hide whichever arrow would step past an end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BrataVex.FantasyRPG
{
    public class PanelControlFantasyRPG : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject> panels = new List<GameObject>();
        /// <summary>
        /// Index into panels of the one panel shown; it starts at 0.
        /// </summary>
        private int page;
        private bool isReady;
        private TextMeshProUGUI textTitle;

        [SerializeField]
        private Transform panelTransform;

        [SerializeField]
        private Button buttonPrev;
        [SerializeField]
        private Button buttonNext;

        void Start()
        {
            textTitle = transform.GetComponentInChildren<TextMeshProUGUI>();
            buttonPrev.onClick.AddListener(Click_Prev);
            buttonNext.onClick.AddListener(Click_Next);

            // Children found here are appended after any panels set in the inspector, and panels
            // needs at least one entry before page 0 is indexed below.
            foreach (Transform panel in panelTransform)
            {
                panels.Add(panel.gameObject);
                panel.gameObject.SetActive(false);
            }

            panels[page].SetActive(true);

            isReady = true;

            CheckControl();
        }

        private void Update()
        {
            if (panels.Count <= 0 || !isReady)
                return;

            if(Input.GetKeyDown(KeyCode.LeftArrow))
            {
                Click_Prev();
                return;
            }
            if(Input.GetKeyDown(KeyCode.RightArrow))
            {
                Click_Next();
                return;
            }
        }

        public void Click_Prev()
        {
            if (page <= 0 || !isReady)
                return;

            panels[page].SetActive(false);
            panels[--page].SetActive(true);
            textTitle.text = panels[page].name;
            CheckControl();
        }

        public void Click_Next()
        {
            if (page >= panels.Count - 1)
                return;

            panels[page].SetActive(false);
            panels[++page].SetActive(true);
            CheckControl();
        }

        void SetArrowActive()
        {
            buttonPrev.gameObject.SetActive(page > 0);
            buttonNext.gameObject.SetActive(page < panels.Count - 1);

        }

        void CheckControl()
        {
            // Underscores become spaces, so a panel named Dark_Forest is titled Dark Forest.
            textTitle.text = panels[page].name.Replace("_", " ");
            SetArrowActive();
        }
    }
}
