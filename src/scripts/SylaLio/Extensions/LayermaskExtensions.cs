/*
 * Checks whether a layer's bit is set in a LayerMask; layer 3, for example, tests bit value 8 (1
 * << 3).
 */
using UnityEngine;
namespace SylaLio
{
    public static class LayermaskExtensions
    {
        public static bool Contains(this LayerMask mask, int layer)
        {
            return (mask.value & 1 << layer) != 0;
        } 

        public static bool Contains(this LayerMask mask, GameObject gameobject)
        {
            return (mask.value & 1 << gameobject.layer) != 0;
        } 
    }
}
