/*
 * Image whose remapedFillAmount converts between a 0-to-1 value and fillAmount in the
 * minFill-to-maxFill band through Remap; equal bounds read as 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SylaLio
{
    public class CustomFillImage : Image
    {
        [Range(0, 1)] public float minFill = 0;
        [Range(0, 1)] public float maxFill = 1;

        /// <summary>
        /// Fill amount from 0 to 1, remaped between minFill and maxFill.
        /// </summary>
        public float remapedFillAmount
        {
            get
            {
                return maxFill == minFill ? 0 : fillAmount.Remap(minFill, maxFill);
            }
            set
            {
                fillAmount = value.Remap(0, 1, minFill, maxFill);
            }
        }
    }
}
