/*
 * Static debug helpers. Log always writes to Unity's console and also forwards the message to one
 * of two delegates, chosen by LogType; on-screen loggers subscribe to those delegates. The drawing
 * helpers outline spheres with Gizmos and boxes with Debug.DrawLine. The nested Box struct stores
 * four front corners relative to its origin and derives the back four by symmetry, and DrawBox
 * reads its world corners to draw twelve edges.
 */
using UnityEngine;

namespace SylaLio
{
    public static class Debog
    {
        /// <summary>
        /// Both are multicast delegates and can be null when nothing has subscribed, which is why
        /// Log checks before invoking.
        /// </summary>
        public static OnStringDelegate onDebug;
        public static OnStringDelegate onDebugError;

       
        /// <summary>
        /// Every call reaches Debug.Log whatever the type. Log-type messages go to onDebug, Error
        /// and Assert go to onDebugError, and Warning or Exception reach neither delegate.
        /// </summary>
        public static void Log(string message, LogType type = LogType.Log)
        {
            Debug.Log(message);
            if (type == LogType.Log)
            {
                if (onDebug != null)
                {

                    onDebug(message);
                }
            }
            else if (type == LogType.Error || type == LogType.Assert)
            {
                if (onDebugError != null)
                {
                    onDebugError(message);
                }
            }
        }
        /// <summary>
        /// Gizmos draw only when called from OnDrawGizmos or OnDrawGizmosSelected, and a null
        /// colour falls back to white.
        /// </summary>
        public static void DrawSphereGizmo(Vector3 center, float radius, Color? c = null)
        {
            Gizmos.color = c ?? Color.white;
            Gizmos.DrawWireSphere(center, radius);
        }
        /// <summary>
        /// The sphere centre is transform.position plus the offset passed through ToLocalVector; a
        /// null center means a zero offset.
        /// </summary>
        public static void DrawSphereLocallyGizmo(Transform transform, float radius, Vector3? center = null, Color? c = null)
        {

            Gizmos.color = c ?? Color.white;
            Gizmos.DrawWireSphere(transform.position + transform.ToLocalVector(center ?? Vector3.zero), radius);
        }
        public static void DrawSphereGizmo(this Transform transform, float radius, Vector3? center = null, Color? c = null)
        {

            Gizmos.color = c ?? Color.white;
            Gizmos.DrawWireSphere(transform.position + transform.ToLocalVector(center ?? Vector3.zero), radius);
        }

        public static void DrawSphere(Vector3 center, float radius, Color? c = null)
        {
           
            if (c == null)
            {

        
                return;
            }
            
        }
        public static void DrawCircle(Vector3 center, float radius, DirectionAxis axis, Color? c = null, int resolution = 16)
        {

            if (c == null)
            {

               
            }
            else
            {
                
            }
            for (float j = 0; j <= 360; j += 360f / resolution)
            {

            }
        }


        /// <summary>
        /// Builds a rotated Box from the centre and half sizes, then draws its edges with the Box
        /// overload below.
        /// </summary>
        public static void DrawBox(Vector3 origin, Vector3 halfExtents, Quaternion orientation, Color? c = null)
        {
            Color color = c ?? Color.white;
            DrawBox(new Box(origin, halfExtents, orientation), color);
        }
        /// <summary>
        /// Draws twelve edges: four round the front face, four round the back face, then four
        /// joining matching front and back corners. With no duration given, each line lasts one
        /// frame.
        /// </summary>
        public static void DrawBox(Box box, Color? color = null)
        {
                Color c = color ?? Color.white;
        
            Debug.DrawLine(box.frontTopLeft, box.frontTopRight, c);
            Debug.DrawLine(box.frontTopRight, box.frontBottomRight, c);
            Debug.DrawLine(box.frontBottomRight, box.frontBottomLeft, c);
            Debug.DrawLine(box.frontBottomLeft, box.frontTopLeft, c);

            Debug.DrawLine(box.backTopLeft, box.backTopRight, c);
            Debug.DrawLine(box.backTopRight, box.backBottomRight, c);
            Debug.DrawLine(box.backBottomRight, box.backBottomLeft, c);
            Debug.DrawLine(box.backBottomLeft, box.backTopLeft, c);

            Debug.DrawLine(box.frontTopLeft, box.backTopLeft, c);
            Debug.DrawLine(box.frontTopRight, box.backTopRight, c);
            Debug.DrawLine(box.frontBottomRight, box.backBottomRight, c);
            Debug.DrawLine(box.frontBottomLeft, box.backBottomLeft, c);
            
        }
        /// <summary>
        /// Returns the point hitInfoDistance along the normalised direction; for example, origin
        /// (0,0,0), direction (0,0,5) and distance 2 give (0,0,2).
        /// </summary>
        private static Vector3 CastCenterOnCollision(Vector3 origin, Vector3 direction, float hitInfoDistance)
        {
            return origin + direction.normalized * hitInfoDistance;
        }

        /// <summary>
        /// Rotates the offset from the pivot and adds the pivot back; for example, point (1,0,0)
        /// around (0,0,0) by Quaternion.Euler(0,90,0) lands on (0,0,-1).
        /// </summary>
        static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion rotation)
        {
            Vector3 direction = point - pivot;
            return pivot + rotation * direction;
        }

        public struct Box
        {
            public Vector3 localFrontTopLeft { get; private set; }
            public Vector3 localFrontTopRight { get; private set; }
            public Vector3 localFrontBottomLeft { get; private set; }
            public Vector3 localFrontBottomRight { get; private set; }
            /// <summary>
            /// The box is centred on origin, so each back corner is the negation of the front
            /// corner diagonally opposite, and rotation keeps that symmetry. For example,
            /// halfExtents (1,2,3) gives front top left (-1,2,-3) and back bottom right (1,-2,3).
            /// </summary>
            public Vector3 localBackTopLeft { get { return -localFrontBottomRight; } }
            public Vector3 localBackTopRight { get { return -localFrontBottomLeft; } }
            public Vector3 localBackBottomLeft { get { return -localFrontTopRight; } }
            public Vector3 localBackBottomRight { get { return -localFrontTopLeft; } }

            /// <summary>
            /// World corners are the local corners shifted by origin; no scale is applied beyond
            /// the half extents.
            /// </summary>
            public Vector3 frontTopLeft { get { return localFrontTopLeft + origin; } }
            public Vector3 frontTopRight { get { return localFrontTopRight + origin; } }
            public Vector3 frontBottomLeft { get { return localFrontBottomLeft + origin; } }
            public Vector3 frontBottomRight { get { return localFrontBottomRight + origin; } }
            public Vector3 backTopLeft { get { return localBackTopLeft + origin; } }
            public Vector3 backTopRight { get { return localBackTopRight + origin; } }
            public Vector3 backBottomLeft { get { return localBackBottomLeft + origin; } }
            public Vector3 backBottomRight { get { return localBackBottomRight + origin; } }

            public Vector3 origin { get; private set; }

            /// <summary>
            /// Chaining to the two-argument constructor first fills every corner and origin, so
            /// Rotate runs on a fully assigned struct.
            /// </summary>
            public Box(Vector3 origin, Vector3 halfExtents, Quaternion orientation) : this(origin, halfExtents)
            {
                this.Rotate(orientation);
            }
            /// <summary>
            /// The front face lies at -halfExtents.z; the back face is never stored.
            /// </summary>
            public Box(Vector3 origin, Vector3 halfExtents)
            {
                this.localFrontTopLeft = new Vector3(-halfExtents.x, halfExtents.y, -halfExtents.z);
                this.localFrontTopRight = new Vector3(halfExtents.x, halfExtents.y, -halfExtents.z);
                this.localFrontBottomLeft = new Vector3(-halfExtents.x, -halfExtents.y, -halfExtents.z);
                this.localFrontBottomRight = new Vector3(halfExtents.x, -halfExtents.y, -halfExtents.z);

                this.origin = origin;
            }


            /// <summary>
            /// Rotates the four stored corners about the box centre, which is Vector3.zero in local
            /// space. Repeated calls compose, origin does not move, and because Box is a struct
            /// only this instance changes.
            /// </summary>
            public void Rotate(Quaternion orientation)
            {
                this.localFrontTopLeft = Debog.RotatePointAroundPivot(this.localFrontTopLeft, Vector3.zero, orientation);
                this.localFrontTopRight = Debog.RotatePointAroundPivot(this.localFrontTopRight, Vector3.zero, orientation);
                this.localFrontBottomLeft = Debog.RotatePointAroundPivot(this.localFrontBottomLeft, Vector3.zero, orientation);
                this.localFrontBottomRight = Debog.RotatePointAroundPivot(this.localFrontBottomRight, Vector3.zero, orientation);

            }
        }

    }
}
