/*
 * Rounds a float down, up or to nearest by enum; any other value rounds down.
 */
namespace SylaLio {
	public enum MathApprox{
		floor,
		ceil,
		round
	}
	
	public static class MathApproxExtension{
		public static float Approx(this float f, MathApprox approx){
			switch(approx){
				case MathApprox.ceil:
					return f.Ceil();
				case MathApprox.round:
					return f.Round();
				default:
					return f.Floor();
			}
		}
	}
}
