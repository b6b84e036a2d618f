/*
 * Extension that changes only the local x scale of a Transform and keeps y and z.
 */
using UnityEngine;

public static class ScaleExtension
{
    public static void SetXScale(this Transform t, float x)
    {
        t.localScale = new Vector3(x, t.localScale.y, t.localScale.z);
    }
}
