/*
 * Static easing helpers: DoEaseFunc sends a clamped t through one base curve, Ease shapes that
 * curve as In, Out, InOut, Dome or Cloche, and EaseBrush builds a rise, plateau and fall on top of
 * Ease, using Map to stretch each side onto [0,1].
 */
using UnityEngine;
using System;

public static class Easer
{
    public static float Map(float value, float amin, float amax, float bmin, float bmax)
    {

        // Unclamped linear remap from [amin,amax] to [bmin,bmax]: Map(0.25, 0, 0.5, 0, 1) gives
        // 0.5, and equal amin and amax divide by zero.
        amax -= amin;
        value -= amin;
        bmax -= bmin;
        return value * bmax / amax + bmin;
    }
    public static float EaseBrush(float t, float bandWidth = 0.2f, EaseType _easeType = EaseType.InOut, EaseFunc _easeFunc = EaseFunc.Quart)
    {
        // Half the band sits on each side of 0.5. With 0.2, output rises over [0, 0.4], holds at 1
        // over [0.4, 0.6] and falls over [0.6, 1]; t = 0.2 maps to 0.5 and eases to 0.5.
        bandWidth = Mathf.Clamp01(bandWidth) / 2;
        if (t < 0.5f) {
            t = Mathf.Clamp01 (Map (t, 0.0f, 0.5f - bandWidth, 0.0f, 1.0f));
            return Ease (t, _easeType, _easeFunc);
		}
		else{
            t = Mathf.Clamp01 (Map (t, 0.5f + bandWidth, 1f, 1f, 0f));
            return Ease (t, _easeType, _easeFunc);
        }
	}

	public static float Ease (float t, EaseFunc _easeFunc, EaseType _easeType = EaseType.InOut)//Lowkey just to change the order of the params
	{
		return Ease (t, _easeType, _easeFunc);
	}

	public static float Ease (float t, EaseType _easeType = EaseType.InOut, EaseFunc _easeFunc = EaseFunc.Quart)
	{
        t = Mathf.Clamp01(t);
        switch (_easeType)
        {
            case EaseType.In:
                return DoEaseFunc(t, _easeFunc);
            case EaseType.Out:
                return 1.0f - DoEaseFunc(1 - t, _easeFunc);
            case EaseType.InOut:
                // The two halves meet at 0.5 when t = 0.5, so InOut has no jump in the middle.
                if (t < 0.5f)
                {
                    return 0.5f * DoEaseFunc(t * 2, _easeFunc);
                }
                else
                {
                    return 1.0f + 0.5f * -DoEaseFunc((1 - t) * 2, _easeFunc);
                }
            case EaseType.Dome:
                // Dome climbs to 2 at t = 0.5 and mirrors back down; with Linear, t = 0.25 gives 2
                // - 2 * 0.5 = 1.
                if (t < 0.5f)
                {
                    return 2.0f - (DoEaseFunc(1 - t * 2, _easeFunc) * 2);
                }
                else
                {
                    t = 1 - t;
                    return 2.0f - (DoEaseFunc(1 - t * 2, _easeFunc) * 2);
                }
            case EaseType.Cloche:
                // Cloche first passes t through InOut Quart, which flattens the climb near t = 0
                // and near the peak.
                if (t < 0.5f)
                {
                    return 2.0f - (DoEaseFunc(1.0f - Ease(t, EaseType.InOut, EaseFunc.Quart) * 2, _easeFunc) * 2);
                }
                else
                {
                    t = 1 - t;
                    return 2.0f - (DoEaseFunc(1.0f - Ease(t, EaseType.InOut, EaseFunc.Quart) * 2, _easeFunc) * 2);
                }
        }
        //Linear
        return DoEaseFunc(t, _easeFunc);
    }
    //---------------------Vector3--------------------------------
    //Easing de un vector3 dada una variable de t, con parámetros de easing predefinidos en el contexto de otro vector3
    public static Vector3 Ease (float t, Vector3EaseType v3t, Vector3EaseFunc v3f)
	{
		return new Vector3 (Ease (t, v3t.x, v3f.x), Ease (t, v3t.y, v3f.y), Ease (t, v3t.z, v3f.z));
	}
	public static Vector2 Ease (float t, Vector2EaseType v2t, Vector2EaseFunc v2f)
	{
		return new Vector2 (Ease (t, v2t.x, v2f.x), Ease (t, v2t.y, v2f.y));
	}

	public static float DoEaseFunc (float t, EaseFunc _easeFunc = EaseFunc.Quart)
	{
		// Clamping keeps the root argument in Sqrt non-negative; an unmatched EaseFunc returns t
		// unchanged.
		t = Mathf.Clamp01 (t);
		switch (_easeFunc) {
		case EaseFunc.Linear:
			return t;
		case EaseFunc.Quard:
			return Quad (t);
		case EaseFunc.Quart:
			return Quart (t);
		case EaseFunc.EaseSin:
			return EaseSin (t);
		case EaseFunc.EaseCos:
			return EaseCos (t);
		case EaseFunc.Quint:
			return Quint (t);
		case EaseFunc.Sinh:
			return Sinh (t);
		case EaseFunc.Atan:
			return Atan (t);
		case EaseFunc.Sqrt:
			return Sqrt (t);
		case EaseFunc.Log:
			return Log (t);
		}
		return t;
	}



	public static float Quad (float t)
	{
		return t * t;
	}

	public static float Quart (float t)
	{
		return t * t * t;
	}

	public static float Quint (float t)
	{
		return t * t * t * t;
	}

	public static float EaseSin (float t)
	{
		return Mathf.Sin (Mathf.PI * t / 2);
	}
	
	public static float EaseCos (float t)
	{
		return 1 - Mathf.Cos (Mathf.PI * t / 2);
	}

	public static float Sinh (float t)
	{		
		return (float)System.Math.Sinh (t) * 0.8509181f;
	}

	public static float Atan (float t)
	{
		// Scaling by 4/PI maps t = 1 to exactly 1.
		return Mathf.Atan (t) * 4 / Mathf.PI;
	}

	public static float Sqrt (float t)
	{		
		// Quarter-circle ease-in: t = 0.6 gives 1 - sqrt(0.64) = 0.2.
		return 1 - Mathf.Sqrt (1 - t * t);
	}

	public static float Log (float t)
	{		
		// This is log base 2 of t + 1, so 0 maps to 0 and 1 maps to 1.
		return Mathf.Log (t + 1, 10) / Mathf.Log (2, 10);
	}

	public static float Lerp(float a, float b, float t)
	{
		// Unclamped: a t outside [0,1] extrapolates past a or b.
		return a * (1 - t) + b * t;
	}

}
