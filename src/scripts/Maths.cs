using System.Collections;using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace SylaLio {
	public static class maths{
		public static bool IsInRange(float n, float min, float max){
			float _min=min;
			min=Mathf.Min(_min,max);
			max=Mathf.Max(_min,max);
			if(!(n>min)){return false;}
			if(!(n<max)){return false;}
			return true;
		}

		public static bool IsBetween(this float n, float min, float max){
			float _min=min;
			min=Mathf.Min(_min,max);
			max=Mathf.Max(_min,max);
			if(!(n>min)){return false;}
			if(!(n<max)){return false;}
			return true;
		}

		public static bool IsInRange(int n, int min, int max){
			float _min=min;
			min=Min(min,max);
			max=(int)Mathf.Max(_min,max);
			if(n<=min){return false;}
			if(n>=max){return false;}
			return true;
		}

		public static bool IsBetween(this int n, int min, int max){
			float _min=min;
			min=(int)Mathf.Min(_min,max);
			max=(int)Mathf.Max(_min,max);
			if(n<=min){return false;}
			if(n>=max){return false;}
			return true;
		}
	
		public static float pSin(float t){
			return (Mathf.Sin(t)+1)/2;
		}
		
		public static float sSin(float a){
			return Mathf.Pow(Mathf.Sin(a),2);
		}
		
		public static float Map(float _value, float amin, float amax, float bmin, float bmax){
			amax-=amin;
			_value-=amin;
			bmax-=bmin;
			return (_value*bmax/amax)+bmin;
		}
		
		public static int Map(int _value, int amin, int amax, int bmin, int bmax){
			amax-=amin;
			_value-=amin;
			bmax-=bmin;
			return (_value*bmax/amax)+bmin;
		}
		
		public static float MapClamped(float _value, float amin, float amax, float bmin, float bmax){
			amax-=amin;
			_value-=amin;
			bmax-=bmin;
			return Mathf.Clamp((_value*bmax/amax)+bmin,Mathf.Min(bmin,bmax+bmin),Mathf.Max(bmin,bmax+bmin));
		}
		
		public static int MapClamped(int _value, int amin, int amax, int bmin, int bmax){
			amax-=amin;
			_value-=amin;
			bmax-=bmin;
			return Mathf.Clamp((_value*bmax/amax)+bmin,Mathf.Min(bmin,bmax+bmin),Mathf.Max(bmin,bmax+bmin));
		}
		
		public static float GetPositve(this float f, int modulo){
			while(f<0){
				f+=modulo;
			}
			return f;
		}
		
		public static int GetPositve(this int i, int modulo){
			while(i<0){
				i+=modulo;
			}
			return i;
		}
		
		public static float ToPositve(this float f, int modulo){
			while(f<0){
				f+=modulo;
			}
			return f;
		}
		
		public static int ToPositve(this int i, int modulo){
			while(i<0){
				i+=modulo;
			}
			return i;
		}
		
		public static float modulo(this float f, int modulo){
			f=ToPositve(f, modulo);
			return Mathf.Repeat(f, modulo);
		}

		public static int modulo(this int i, int modulo){
			i=ToPositve(i, modulo);
			return (i % modulo);
		}
		
		public static int loop(this int i, int Count){
			if(Count<=0){return 0;}
			while(i>=Count){
				i-=Count;
			}
			while(i<0){
				i+=Count;
			}
			return i;
		}
		
		public static float loopKeepMax(this int i, int Count){
			if(Count<=0){return 0;}
			while(i>Count){
				i-=Count;
			}
			while(i<0){
				i+=Count;
			}
			return i;
		}
		
		public static float loop(this float i, float Count){
			if(Count<=0){return 0;}
			i%=Count;
			while(i>=Count){
				i-=Count;
			}
			while(i<0){
				i+=Count;
			}
			return i;
		}
		
		public static float loopKeepMax(this float i, float Count){
			if(Count<=0){return 0;}
			if(i>Count){i%=Count;if(i==0){i=Count;}}else if(i<0){i%=Count;}
			while(i>Count){
				i-=Count;
			}
			while(i<0){
				i+=Count;
			}
			return i;
		}
		
		
		public static int Clamp(this int f, int a, int b){
			return Mathf.Clamp(f,a,b);
		}
		
		public static float Clamp(this float f, float a, float b){
			return Mathf.Clamp(f,a,b);
		}
		
		public static int ClampAbs(this int f, int a, int b){
			return Sign(f)*Mathf.Clamp(Abs(f),a,b);
		}
		
		public static float ClampAbs(this float f, float a, float b){
			return Sign(f)*Mathf.Clamp(Abs(f),a,b);
		}
		
		public static int MinAbs(this int f, int a){
			return Sign(f)*Mathf.Min(Abs(f),a);
		}
		
		public static float MinAbs(this float f, float a){
			return Sign(f)*Mathf.Min(Abs(f),a);
		}
		
		public static float Clamp01(this float f){
			return Mathf.Clamp01(f);
		}

		public static float Remap(this float f, float amin, float amax, float bmin=0, float bmax=1){
			return Map(f,amin,amax,bmin,bmax);
		}

		public static int Remap(this int i, int amin, int amax, int bmin=0, int bmax=1){
			return Map(i,amin,amax,bmin,bmax);
		}
		
		public static float Remap(this int i, float amin, float amax, float bmin=0, float bmax=1){
			return Map(i,amin,amax,bmin,bmax);
		}
		
		public static float WeightZero(this float f, float newzero, float min=-1, float max=1){
			if(f<0){
				return MapClamped(f,min,0,min,newzero);
			}else{
				return MapClamped(f,0,max,newzero,max);	
			}
		}
		
		public static float RemapClamped(this float f, float amin, float amax, float bmin=0, float bmax=1){
			return MapClamped(f,amin,amax,bmin,bmax);
		}

		public static int RemapClamped(this int i, int amin, int amax, int bmin=0, int bmax=1){
			return MapClamped(i,amin,amax,bmin,bmax);
		}
		
		public static float RemapClamped(this int i, float amin, float amax, float bmin=0, float bmax=1){
			return MapClamped(i,amin,amax,bmin,bmax);
		}
		
		public static float Power(this float f, float power){
			return Mathf.Pow(f,power);
		}
		
		public static int pow(int a, int b){
			if(b==0){return 1;}
			int i=a;
			
			if(b<0){
				i=a;
				while(++b<0){
					i*=a;
				}return Abs(i)*-Sign(a);
			}
			i=a;
			while(--b>0){
				i*=a;
			}return i;
		}
		
		public static int Pow(this int a, int b){
			return pow(a,b);	
		}
		
		public static float Max(this float f, float t=0f){
			return Mathf.Max(f,t);
		}
		
		public static int Max(this int i, int t=0){
			return Mathf.Max(i,t);
		}
		
		public static float Min(this float f, float t=0f){
			return Mathf.Min(f,t);
		}
		
		public static int Min(this int i, int t=0){
			return Mathf.Min(i,t);
		}
		
		public static float Abs(this float f){
			return Mathf.Abs(f);
		}
		
		public static int Abs(this int i){
			return Mathf.Abs(i);
		}
		
		public static float Truncate(this float f, float _decimal=0.01f){
			return Floor(f/_decimal)*_decimal;
		}
		
		public static float Truncate(this float f, int pow=2){
			return Mathf.Floor(f*Mathf.Pow(10f,pow))/Mathf.Pow(10f,pow);
		}
		
		public static float Truncate(this float f, MathApprox approx, float _decimal=0.01f){
			return (f/_decimal).Approx(approx)*_decimal;
		}
		
		public static float Truncate(this float f, MathApprox approx, int pow=2){
			if(pow<=0){
				return f.Approx(approx);
			}
			return (f*Mathf.Pow(10f,pow)).Approx(approx)/Mathf.Pow(10f,pow);
		}
		
		public static float Ceil(this float i){
			return Mathf.CeilToInt(i);
		}

		public static int CeilToInt(this float i){
			return Mathf.CeilToInt(i);
		}
		
		public static float Floor(this float i){
			return Mathf.FloorToInt(i);
		}

		public static int FloorToInt(this float i){
			return Mathf.FloorToInt(i);
		}
		
		public static float Round(this float i){
			return Mathf.Round(i);
		}
		
		public static int RoundToInt(this float i){
			return Mathf.RoundToInt(i);
		}
		
		public static float Sign(this float i){
			return Mathf.Sign(i);
		}
		
		public static int Sign(this int i){
			return (int)Mathf.Sign(i);
		}

		public static float Gap(this float a, float b){
			return b-a;
		}
		
		public static float GapAbs(this float a, float b){
			return Mathf.Abs(b-a);
		}

		public static int Gap(this int a, int b){
			return b-a;
		}

		public static int GapAbs(this int a, int b){
			return Mathf.Abs(b-a);
		}
		
		public static float OneMinus(this float f){
			return 1-f;
		}

		public static Vector3 Ceil(this Vector3 v){
			return new Vector3(Mathf.Ceil(v.x),Mathf.Ceil(v.y),Mathf.Ceil(v.z));
		}
		
		public static Vector3 Floor(this Vector3 v){
			return new Vector3(Mathf.Floor(v.x),Mathf.Floor(v.y),Mathf.Floor(v.z));
		}
		
		public static Vector3 Round(this Vector3 v){
			return new Vector3(Mathf.Round(v.x),Mathf.Round(v.y),Mathf.Round(v.z));
		}

		public static Vector2 Ceil(this Vector2 v){
			return new Vector2(Mathf.Ceil(v.x),Mathf.Ceil(v.y));
		}
		
		public static Vector2 Floor(this Vector2 v){
			return new Vector2(Mathf.Floor(v.x),Mathf.Floor(v.y));
		}
		
		public static Vector2 Round(this Vector2 v){
			return new Vector2(Mathf.Round(v.x),Mathf.Round(v.y));
		}
	}
}
