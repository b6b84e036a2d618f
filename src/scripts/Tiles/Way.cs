using SylaLio;
using UnityEngine;

public enum Way
{
    up,
    right,
    down,
    left
}

public static class WayExtension
{
    /// <summary>
    /// Index of that side in a tile's adjacent tiles
    /// </summary>
    public static int Angle(this Way way)
    {
        return (int)way;
    }

    /// <summary>
    /// Turns the way by quarter turns, clockwise
    /// </summary>
    public static Way Rotate(Way way, int quarters)
    {
        return (Way)((int)way + quarters).loop(4);
    }

    /// <summary>
    /// Swaps left and right
    /// </summary>
    public static Way Mirror(this Way way)
    {
        return way == Way.left ? Way.right : way == Way.right ? Way.left : way;
    }

    /// <summary>
    /// Unit direction at that angle (0 = up, clockwise) in the TileManager's plane
    /// </summary>
    public static Vector3 WayDir(float degrees)
    {
        Vector2 v = utils.degreeToVector2(degrees);
        if (TileManager.IsInitialized && TileManager.Instance.plane == AxisPlane.xz)
            return new Vector3(v.x, 0, v.y);
        return v;
    }
}
