/*
 * Gives extension helpers for strings, arrays and lists, plus conversions between angles in
 * degrees and direction vectors. By default an angle is negated and then shifted by 90 degrees, so
 * 0 points to +y and angles grow clockwise. Vector2ToDegree reverses degreeToVector2 when both use
 * the same flags. EulersGap compares Euler rotations component by component through the shortest
 * turn.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;
using SylaLio;

namespace SylaLio {
	public static class utils{
		/// <summary>
		/// On equal length str is returned, while Min returns s. A null string throws.
		/// </summary>
		public static string Max(this string s, string str){
			if(s.Length>str.Length){return s;}return str;
		}

		public static string Min(this string s, string str){
			if(s.Length>str.Length){return str;}return s;
		}

		/// <summary>
		/// Fills the array in place and returns that same array. With a reference type every slot
		/// holds the same instance.
		/// </summary>
		public static T[] Populate<T>(this T[] arr, T value){
			for (int i = 0; i < arr.Length; i++){
				arr[i]=value;
			}
			return arr;
		}

		public static List<T> Populate<T>(this List<T> arr, T value){
			for (int i = 0; i < arr.Count; i++){
				arr[i]=value;
			}
			return arr;
		}

		/// <summary>
		/// A null or empty list gives 0, which looks the same as a real minimum of 0. The Max
		/// overloads below behave the same way.
		/// </summary>
		public static int Min(this List<int> arr){
			if(arr==null || arr.Count==0){return 0;}
			int n = arr[0];
			for (int i = 1; i < arr.Count; i++){
				n=Mathf.Min(arr[i],n);
			}
			return n;
		}
		
		public static float Min(this List<float> arr){
			if(arr==null || arr.Count==0){return 0;}
			float n = arr[0];
			for (int i = 1; i < arr.Count; i++){
				n=Mathf.Min(arr[i],n);
			}
			return n;
		}
		
		public static int Min(this int[] arr){
			if(arr==null || arr.Length==0){return 0;}
			int n = arr[0];
			for (int i = 1; i < arr.Length; i++){
				n=Mathf.Min(arr[i],n);
			}
			return n;
		}
		
		public static float Min(this float[] arr){
			if(arr==null || arr.Length==0){return 0;}
			float n = arr[0];
			for (int i = 1; i < arr.Length; i++){
				n=Mathf.Min(arr[i],n);
			}
			return n;
		}

		public static int Max(this List<int> arr){
			if(arr==null || arr.Count==0){return 0;}
			int n = arr[0];
			for (int i = 1; i < arr.Count; i++){
				n=Mathf.Max(arr[i],n);
			}
			return n;
		}
		
		public static float Max(this List<float> arr){
			if(arr==null || arr.Count==0){return 0;}
			float n = arr[0];
			for (int i = 1; i < arr.Count; i++){
				n=Mathf.Max(arr[i],n);
			}
			return n;
		}
		
		public static int Max(this int[] arr){
			if(arr==null || arr.Length==0){return 0;}
			int n = arr[0];
			for (int i = 1; i < arr.Length; i++){
				n=Mathf.Max(arr[i],n);
			}
			return n;
		}
		
		public static float Max(this float[] arr){
			if(arr==null || arr.Length==0){return 0;}
			float n = arr[0];
			for (int i = 1; i < arr.Length; i++){
				n=Mathf.Max(arr[i],n);
			}
			return n;
		}


		/// <summary>
		/// Maps any angle into 0..360. For example, -90 gives 360-90 = 270. Since 0 takes the
		/// negative branch, 0 and -360 both give 360, not 0.
		/// </summary>
		public static float FreeRotationTo360(float inRotation){
			if(inRotation>0){
				return maths.loop(inRotation, 360);
			}else{
				return 360-maths.loop(Mathf.Abs(inRotation), 360);
			}
		}

		/// <summary>
		/// Gives the forward gap from a to b within 0..360. For a=350 and b=10, b becomes 370 and
		/// the result is 20. For a=10 and b=350, the result is 340.
		/// </summary>
		public static float GetAbsAngleBetween(float a, float b){
			a=utils.FreeRotationTo360(a);
			b=utils.FreeRotationTo360(b);
			if(a>b){
				b+=360;
			}
			return b-a;
		}

		/// <summary>
		/// With both flags set, 90 becomes -90+90 = 0, giving (1,0). An angle of 0 becomes 90,
		/// giving (0,1).
		/// </summary>
		public static Vector2 degreeToVector2(float angle, bool inverseAngle=true, bool quarterCorrection=true){
			if(inverseAngle){
				angle=-angle;
			}
			if(quarterCorrection){
				angle+=90f;
			}
			return new Vector2(Mathf.Cos(angle*Mathf.Deg2Rad), Mathf.Sin(angle*Mathf.Deg2Rad));
		}
		
		public static Vector3 degreeToVector3(float angle, DirectionAxis axe){
			// The y axis uses both corrections and lays the result on x-z. The x axis only
			// inverts, and z uses the plain counter-clockwise angle from +x. Any other axis
			// returns the 2D vector with z set to 0.
			var v=degreeToVector2(angle, !(axe==DirectionAxis.z), axe==DirectionAxis.y);
			switch(axe){
				case DirectionAxis.y:
					return new Vector3(v.x,0,v.y);
				
				case DirectionAxis.x:
					return new Vector3(0,v.y,v.x);
				
				case DirectionAxis.z:
					return new Vector3(v.x,v.y,0);
				
				default:
					return v;
			}
		}
		
		public static Vector2 degreeToVector2(float angle, Vector2 center, float distance=1f){
			return degreeToVector2(angle)*distance+center;
		}

		public static float Vector2ToDegree(Vector2 direction, bool inverseAngle=true, bool quarterCorrection=true){
			// Reverses degreeToVector2: (1,0) gives atan2 = 0, then 0*-1+90 = 90. The result is
			// looped into 0..360.
			return maths.loop(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg*(inverseAngle?-1:1)+(quarterCorrection?90:0), 360);
		}
		
		public static float Vector2ToDegree(Vector2 direction, DirectionAxis axe){
			return maths.loop(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg*(axe!=DirectionAxis.z?-1:1)+(axe==DirectionAxis.y?90:0), 360);
		}
		
		public static float Vector3ToDegree(Vector3 dir, DirectionAxis axe){
			// The x-z projection is the default, so an axis value that matches no case is measured
			// on x-z.
			var v=new Vector2(dir.x, dir.z);
			switch(axe){
				case DirectionAxis.y:
					v=new Vector2(dir.x, dir.z);
					break;
				
				case DirectionAxis.x:
					v=new Vector2(dir.z, dir.y);
					break;
				
				case DirectionAxis.z:
					v=new Vector2(dir.x, dir.y);
					break;
			}
			return maths.loop(Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg*(axe!=DirectionAxis.z?-1:1)+(axe==DirectionAxis.y?90:0), 360);
		}
		
		public static float Vector2ToDegree(Vector2 position, Vector2 center){			//used for angle between 2 points
			position-=center;
			return Vector2ToDegree(position, true, true);
		}

		public static bool IsEventHandlerRegistered(Delegate prospectiveHandler, EventHandler eventHandler)
		{
			if(eventHandler != null)   
			{       
				Delegate[] delegateList=eventHandler.GetInvocationList();
				
				foreach(Delegate register in delegateList)
				{
					// Delegate equality compares target and method, so the same method on another
					// instance does not count. A null event gives false.
					if(register==prospectiveHandler)
						return true;
				}
			}
			return false;
		}
		
		public static Vector3 EulersGap(Vector3 a, Vector3 b){
			a=Vector.modulo(a, 360);
			b=Vector.modulo(b, 360);
			a=Vector.Gap(a,b);
			
			// Brings each component back into -180..180 so the shortest turn is used. For example,
			// a gap of 350 becomes -10.
			if(a.x>180){
				a.x=a.x-360;
			}if(a.y>180){
				a.y=a.y-360;
			}if(a.z>180){
				a.z=a.z-360;
			}
			if(a.x<-180){
				a.x=a.x+360;
			}if(a.y<-180){
				a.y=a.y+360;
			}if(a.z<-180){
				a.z=a.z+360;
			}

			return a;
		}
		
		public static Vector3 NearestEulers(Vector3 a, Vector3 b){
			return EulersGap(a, b);
		}
		
		/// <summary>
		/// Counts exact character matches. A null string throws.
		/// </summary>
		public static int CountOf(this string s, char c){
			int n=0;
			for(int i=0; i<s.Length; i++){
				if(c==s[i]){
					n++;
				}
			}
			return n;
		}
	}
}
