/*
 * A serializable triple of bools, one for each axis, with a constructor and two properties that
 * each build a new all-true or all-false value.
 */
using System;

namespace SylaLio
{
    [Serializable]
    public struct Vector3Bool
    {
        public bool x, y, z;

        public Vector3Bool(bool x, bool y, bool z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3Bool tru { get { return new Vector3Bool(true, true, true); } }
        public static Vector3Bool fals { get { return new Vector3Bool(false, false, false); } }
    }
}
