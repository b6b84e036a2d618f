using System.Collections.Generic;
using UnityEngine;

namespace SylaLio
{
    public static class OtherExtensions
    {
        #region Bool Conversion

        /// <summary>
        /// Transform false in 0 and true in 1
        /// </summary>
        /// <param name="b">The bool</param>
        /// <returns>1 if true else 0</returns>
        public static int To01(this bool b)
        {
            return b ? 1 : 0;
        }

        /// <summary>
        /// Transform false in 1 and true in 0
        /// </summary>
        /// <param name="b">The bool</param>
        /// <returns>0 if true else 1</returns>
        public static int To_1_0(this bool b)
        {
            return b ? 0 : 1;
        }

        /// <summary>
        /// Transform false in -1 and true in 1
        /// </summary>
        /// <param name="b">The bool</param>
        /// <returns>1 if true else -1</returns>
        public static int ToAxis(this bool b)
        {
            return b ? 1 : -1;
        }

        /// <summary>
        /// Transform 0 in false and other in true
        /// </summary>
        /// <param name="i">The int</param>
        /// <returns>True if not 0 else false</returns>
        public static bool ToBool(this int i)
        {
            return i != 0 ? true : false;
        }

        /// <summary>
        /// Only the last character counts: "10" gives false, "01" and "abc" give true. Null throws.
        /// </summary>
        public static bool ToBool(this string s)
        {
            return !s.EndsWith("0");
        }

        /// <summary>
        /// Transform false in 0 and true in 1
        /// </summary>
        /// <param name="b">The bool</param>
        /// <returns>1 if true else 0</returns>
        public static char ToChar(this bool b)
        {
            return b ? '1' : '0';
        }

        /// <summary>
        /// Transform 0 in false and other digit in true
        /// </summary>
        /// <param name="c">The char</param>
        /// <returns>True if not 0 else false</returns>
        public static bool ToBool(this char c)
        {
            // Any character other than '0', letters included, reads as true.
            return c == '0' ? false : true;
        }

        #endregion

        #region String Extensions

        /// <summary>
        /// Return the index of a char found count time in the string ( nth time )
        /// </summary>
        /// <param name="count">which repetition are we looking for ( 0 start )</param>
        /// <param name="returnMaxIfFalse">Returned value if not found ( false returns 0 else lenght of string )</param>
        public static int XIndexOf(this string s, char c, int count = 0, bool returnMaxIfFalse = false)
        {
            int localCount = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == c)
                {
                    if (count == localCount) return i;
                    localCount++;
                }
            }

            return returnMaxIfFalse ? s.Length : 0;
        }
        #endregion


        #region Unity Extensions

        public static void SetPositionsList(this LineRenderer lineRenderer, List<Vector3> vs)
        {
            // The count is set first so the line shows exactly vs.Count points and nothing left
            // from a longer earlier line.
            lineRenderer.positionCount = vs.Count;
            lineRenderer.SetPositions(vs.ToArray());
        }

        public static void SetPositionsList(this LineRenderer lineRenderer, Vector3[] vs)
        {
            lineRenderer.positionCount = vs.Length;
            lineRenderer.SetPositions(vs);
        }


        /// <summary>
        /// Get hexadecimal of color
        /// </summary>
        /// <param name="alpha">With alpha ?</param>
        /// <returns>String</returns>
        public static string hexadecimal(this Color c, bool alpha = false)
        {
            // Result has no '#': six hex digits for RGB, eight with alpha.
            return alpha ? ColorUtility.ToHtmlStringRGBA(c) : ColorUtility.ToHtmlStringRGB(c);
        }


        /// <summary>
        /// Convert string (FFFFFFFF) in Color
        /// </summary>
        /// <returns>Color</returns>
        public static Color HexadecimalToColor(this string s)
        {
            Color color;
            // Accepts colour names and "#RRGGBB" as well as bare "RRGGBB"; anything unparsable
            // falls back to white.
            if (!ColorUtility.TryParseHtmlString(s, out color) && !ColorUtility.TryParseHtmlString("#" + s, out color)) color = Color.white;
            return color;
        }
        #endregion
    }
}
