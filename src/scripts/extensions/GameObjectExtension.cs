using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SylaLio {
	public static class gameObjects{
		/// <summary>
		/// Sets enabled on the first T of this object and every descendant. The recursion goes as
		/// deep as the hierarchy.
		/// </summary>
		public static void EnableRecursive<T>(this GameObject gameObject, bool enable) where T : MonoBehaviour{
			if(gameObject.GetComponent<T>()!=null){
				gameObject.GetComponent<T>().enabled=enable;
			}
			foreach(Transform child in gameObject.transform){
				EnableRecursive<T>(child.gameObject,enable);
			}
		}
	}
	
	public static class transformsObjects{
		public static void Reflect(this Transform mirroredObject, Transform mirrorSource, Plane mirrorPlane, bool setSameParent=true){
			// The parent is set before localScale so the copied scale applies under the same
			// parent as the source.
			if(setSameParent && mirrorSource.parent!=mirroredObject.parent){
				mirroredObject.parent=mirrorSource.parent;
			}
			
			mirroredObject.transform.localScale = new Vector3(mirrorSource.transform.localScale.x * -1, mirrorSource.transform.localScale.y, mirrorSource.transform.localScale.z);
			
			var planePos=mirrorPlane.ClosestPointOnPlane(mirrorSource.position);
			var distanceToPlane=mirrorPlane.GetDistanceToPoint(mirrorSource.position);
			
			// The distance is signed, so a source 2 units on the normal side ends up 2 units on
			// the other side.
			var objectMirroredPos=planePos-mirrorPlane.normal*distanceToPlane;
			mirroredObject.position=objectMirroredPos;
			mirroredObject.rotation=ReflectRotation(mirrorSource.rotation,mirrorPlane.normal);
		}
		
		public static Quaternion ReflectRotation(this Quaternion source, Vector3 normal){
			// Only forward and up are reflected. A quaternion cannot hold a mirror, so the negated
			// x scale in Reflect supplies the flip.
			return Quaternion.LookRotation(Vector3.Reflect(source*Vector3.forward,normal),Vector3.Reflect(source*Vector3.up,normal));
		}
	}
	
	public class ReflectLine : MonoBehaviour{			//Reflects line at indicated collision 
		public LayerMask lm=-1;		//Layers the circle cast can hit
		public float radius=0.5f;
		
		public float maxDist=10;
		public void SetMaxDist(float f){
			maxDist=f;
		}
		
		public LineRenderer lr;
		
		[Range(1,15)]
		public float _unitsPerSecond=.2f;
		public bool useCentroids=true;
		public AnimationCurve _movementCurve;
		
		
		public List<Vector3> points;
		
		public bool isMoving;

		
		private void Update(){
			// No redraw while moving, so points is not replaced while Movement reads it.
			if(isMoving){return;}
			Camera _camera = Camera.main;		//Get main camera
			Vector3 pos=transform.position;		//Get position of player or laser origin
			Vector3 target=_camera.ScreenToWorldPoint(Input.mousePosition);		//Screen position to world position
			target.z=0;	//for 2D purpose only
			Vector3 dir=(target-transform.position).normalized;	//Direction is difference of 2 vectors normalized
			// A multiplier, not a cap: maxDist 10 with the cursor 3 units away gives 30.
			float remainingDist=maxDist*(target-transform.position).magnitude;
		points=new List<Vector3>();		//Linerenderer points is a list
		points.Add(transform.position);	//Beginning point is player
		// This is a global Physics2D setting, so it is restored after the loop.
		bool startInColliders=Physics2D.queriesStartInColliders;
		Physics2D.queriesStartInColliders=false;	//Colliders the circle starts in (the player's own, a wall it touches) are not hit
		while(remainingDist>0 && Physics2D.CircleCast(pos, radius, dir, remainingDist, lm).collider!=null){		//Cast a circle of the given radius while there is distance left and something is hit
			RaycastHit2D hit=Physics2D.CircleCast(pos, radius, dir, remainingDist, lm);		//Info about the hit: collider, point, normal, centroid
			points.Add((useCentroids||Input.GetMouseButtonDown(0))?hit.centroid:hit.point);//Centroid of the cast when centroids are used or the mouse button is pressed, else the exact hit point
			dir=Vector2.Reflect(dir,hit.normal);		//Reflect the direction on the normal of the hit
			remainingDist-=((Vector2)pos-hit.centroid).magnitude;		//Remaining distance, reduced by the distance travelled to the centroid
			// The small push along the normal keeps the next cast from starting on the surface it
			// just hit.
			pos=hit.centroid+hit.normal*.01f;	//Continue casting from the centroid, pushed slightly along the hit normal
		}
		Physics2D.queriesStartInColliders=startInColliders;
			if(Input.GetMouseButtonDown(0) && !isMoving){		//If button is pressed
				StartCoroutine(Movement());		//Start Cooroutine
			}else{
			lr.SetPositionsList(points);		//Update LineRenderer with points
			}
	}
	/// <summary>
	/// Segments of 2 and 3 with distance 3.5 give points 1 and 2 and a ratio of 0.5. Past the end,
	/// the last point is returned with ratio 1. With no points, zero is returned with ratio 0.
	/// </summary>
	public float GetPoints(float distance, out Vector3 p1, out Vector3 p2){
		// get the current index and the next index
		float totalDistance=0;		//Distance travelled along the points
		float prevDistance=0;		//previous distance travelled = 0 at first
		for(int i=1; i<points.Count; i++){		//for all points you hit
			prevDistance=totalDistance;		//total travelled distance on previous point
			totalDistance+=Vector3.Distance(points[i-1], points[i]);		// add the distance between the previous and the current point
			if(totalDistance>distance){				//if distance already travelled is > than the requested distance
				p1=points[i-1];						// Output result data
				p2=points[i];						// Point 1
				return maths.RemapClamped(distance,prevDistance,totalDistance,0,1);
			}
			//if this index is bigger than the distance, we get the previous index as p1 and this index as p2, as to calculate how far are we from the next vertex
		}if(points!=null && points.Count>0){	//If few points, set p1 and p2 as the last point
			p1=p2=points[points.Count-1];
			return 1;
		}p1=p2=Vector3.zero;		//if no point set p1 p2 to default
		return 0;
	}
	
	public Vector3 GetPoints(float distance){
		Vector3 p1;
		Vector3 p2;
		float ratio=GetPoints(distance, out p1, out p2);		//Get the points around the distance and the ratio between them
		return Vector3.Lerp(p1,p2, ratio);		//Return Vector3, at the lerped distance 
	}
	
	
	IEnumerator Movement(){		//Ienumerator as to make it go step by step
		// Set first so Update stops rebuilding points and no second coroutine starts.
		isMoving=true;
		float _totalDistance=0;	//total distance between all traveled points	
		for(int i=1; i<points.Count; i++){
			_totalDistance+=Vector3.Distance(points[i-1], points[i]);
		}
		// If the total distance is 0, _time is 0. The step becomes infinite and is clamped to 1,
		// so the move ends in one frame.
		float _time=_totalDistance/_unitsPerSecond; 	//calculate time from units per second
		float t=0;
		while(t<1){		//while we did not travel all the distance
			t=Mathf.Clamp01(t+Time.deltaTime/_time);	//Progress from 0 to 1 over the total duration
			transform.position=GetPoints(_movementCurve.Evaluate(t)*_totalDistance);	//	Player position is evaluation between 0 & 1 * Total traveled distance
			yield return null;
		}
		isMoving=false;
	}
	}
}
