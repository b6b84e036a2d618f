/// <summary>
/// Board plane; with xz, WayDir maps directions onto x and z.
/// </summary>
public enum AxisPlane
{
    xy,
    xz
}
