/*
 * An enum that names the three axes x, y and z.
 */
namespace SylaLio {
	public enum DirectionAxis{
		x,
		y,
		z
	}
}
