using UnityEngine;

namespace SylaLio
{
    public static class Vector
    {
        #region NAN
        /// <summary>
        /// Only NaN is tested, so an infinite component returns false.
        /// </summary>
        public static bool HasNAN( this Vector2 v ) {
            return float.IsNaN(v.x) || float.IsNaN(v.y);
        }
        public static bool HasNAN( this Vector3 v ) {
            return float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z);
        }
        #endregion

        #region local/world

        /// <summary>
        /// Convert vector3 world to local representation
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToLocalPoint( this Vector3 world , Transform tr ) {
            // The Unity bool test also treats a destroyed Transform as missing, so the input comes
            // back unchanged. The other conversion helpers below follow the same rule.
            if (!tr) {
                return world;
            }

            return tr.InverseTransformPoint(world);
        }

        /// <summary>
        /// Convert vector3 local representation to world space
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToWorldPoint( this Vector3 local , Transform tr ) {
            if (!tr) {
                return local;
            }

            return tr.TransformPoint(local);
        }

        /// <summary>
        /// Convert vector3 world to local representation
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToLocalVector( this Vector3 world , Transform tr ) {
            if (!tr) {
                return world;
            }

            // InverseTransformVector undoes scale and rotation but ignores position. With parent
            // scale 2 and no rotation, world (2,0,0) maps to (1,0,0).
            return tr.InverseTransformVector(world);
        }

        /// <summary>
        /// Convert vector3 local representation to world space
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToWorldVector( this Vector3 local , Transform tr ) {
            if (!tr) {
                return local;
            }

            return tr.TransformVector(local);
        }

        /// <summary>
        /// Convert vector3 world to local representation
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToLocalDirection( this Vector3 world , Transform tr ) {
            if (!tr) {
                return world;
            }

            // InverseTransformDirection undoes rotation only, so length is kept. The same (2,0,0)
            // under scale 2 stays (2,0,0).
            return tr.InverseTransformDirection(world);
        }

        /// <summary>
        /// Convert vector3 local representation to world space
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToWorldDirection( this Vector3 local , Transform tr ) {
            if (!tr) {
                return local;
            }

            return tr.TransformDirection(local);
        }







        /// <summary>
        /// Convert vector3 world to local representation
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToLocalPoint( this Vector3 world , MonoBehaviour m ) {
            // Same guard through the component: a null or destroyed MonoBehaviour returns the
            // input unchanged.
            if (!m) {
                return world;
            }

            return m.transform.InverseTransformPoint(world);
        }

        /// <summary>
        /// Convert vector3 local representation to world space
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToWorldPoint( this Vector3 local , MonoBehaviour m ) {
            if (!m) {
                return local;
            }

            return m.transform.TransformPoint(local);
        }

        /// <summary>
        /// Convert vector3 world to local representation
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToLocalVector( this Vector3 world , MonoBehaviour m ) {
            if (!m) {
                return world;
            }

            return m.transform.InverseTransformVector(world);
        }

        /// <summary>
        /// Convert vector3 local representation to world space
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToWorldVector( this Vector3 local , MonoBehaviour m ) {
            if (!m) {
                return local;
            }

            return m.transform.TransformVector(local);
        }

        /// <summary>
        /// Convert vector3 world to local representation
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToLocalDirection( this Vector3 world , MonoBehaviour m ) {
            if (!m) {
                return world;
            }

            return m.transform.InverseTransformDirection(world);
        }

        /// <summary>
        /// Convert vector3 local representation to world space
        /// Does nothing if Transform is null
        /// </summary>
        public static Vector3 ToWorldDirection( this Vector3 world , MonoBehaviour m ) {
            if (!m) {
                return world;
            }

            return m.transform.TransformDirection(world);
        }
        #endregion

        #region convert

        /// <summary>
        /// Laisse le soin a l'utilisateur d'arrondir les vecteur qui composent le vecteur2Int
        /// </summary>
        public static Vector2Int ToVInt( this Vector2 v ) {
            // Casting truncates toward zero: (1.7, -1.7) becomes (1, -1).
            return new Vector2Int((int) v.x , (int) v.y);
        }
        /// <summary>
        /// Laisse le soin a l'utilisateur d'arrondir les vecteur qui composent le vecteur2Int
        /// </summary>
        public static Vector3Int ToVInt( this Vector3 v ) {
            return new Vector3Int((int) v.x , (int) v.y , (int) v.z);
        }
        public static Vector2Int ToRoundedVInt( this Vector2 v ) {
            // Mathf.RoundToInt sends halves to the even integer: 2.5 gives 2 and 3.5 gives 4.
            return new Vector2Int(Mathf.RoundToInt(v.x) , Mathf.RoundToInt(v.y));
        }
        /// <summary>
        /// arrondi chaque vecteur composant le vecteur avec mathf
        /// </summary>
        public static Vector3Int ToRoundedVInt( this Vector3 v ) {
            return new Vector3Int(Mathf.RoundToInt(v.x) , Mathf.RoundToInt(v.y) , Mathf.RoundToInt(v.z));
        }

        public static bool IsInLine( this Vector3 pos , Vector3 start , Vector3 end , int resolution ) {
            // Quick rejection: a point farther from the midpoint than the whole segment length is
            // never accepted.
            if ((pos - Vector3.Lerp(start , end , .5f)).magnitude > (start - end).magnitude) {
                return false;
            }

            // Samples resolution + 1 points at the centres of equal slices and accepts pos if it
            // is within tolerance of any of them. With start (0,0,0), end (10,0,0) and resolution
            // 4, the samples are at x = 1, 3, 5, 7, 9 and the tolerance is 10 / 6 ≈ 1.67. So
            // (2,0,0) passes, and (2,1.5,0) fails at about 1.8 from both neighbours.
            float tolerance = (start - end).magnitude / (resolution * 1.5f);
            float step = 1f / ((float) resolution + 1);
            // A zero-length segment always returns false, since the tolerance is 0, or NaN with
            // resolution 0. Resolution 0 with a non-zero length gives an infinite tolerance, so
            // any point passing the first test returns true.
            for (float i = step / 2f; i < 1; i += step) {
                if ((pos - Vector3.Lerp(start , end , i)).magnitude < tolerance) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same sampling, tolerance and edge cases as the Vector3 overload, in the plane.
        /// </summary>
        public static bool IsInLine( this Vector2 pos , Vector2 start , Vector2 end , int resolution ) {
            if ((pos - Vector2.Lerp(start , end , .5f)).magnitude > (start - end).magnitude) {
                return false;
            }

            float tolerance = (start - end).magnitude / (resolution * 1.5f);
            float step = 1f / ((float) resolution + 1);
            for (float i = step / 2f; i < 1; i += step) {
                if ((pos - Vector2.Lerp(start , end , i)).magnitude < tolerance) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// modifie le type de chaque champ du vecteur
        /// </summary>
        public static Vector2Int ToVInt( this Vector2 v , float multiplicateur ) {
            // Scaling happens before truncation toward zero: (0.5, -1.75) with multiplicateur 10
            // gives (5, -17).
            return new Vector2Int((int) (v.x * multiplicateur) , (int) (v.y * multiplicateur));
        }
        /// <summary>
        /// modifie le type de chaque champ du vecteur
        /// </summary>
        public static Vector3Int ToVInt( this Vector3 v , float multiplicateur ) {
            return new Vector3Int((int) (v.x * multiplicateur) , (int) (v.y * multiplicateur) , (int) (v.z * multiplicateur));
        }
        /// <summary>
        /// modifie le type de chaque champ du vecteur
        /// </summary>
        public static Vector2 ToV2( this Vector2Int v , float multiplicateur ) {
            // Divides back by the same factor but cannot recover truncated fractions: (5, -17)
            // with 10 gives (0.5, -1.7). A factor of 0 yields infinite or NaN components rather
            // than an exception.
            return new Vector2(v.x / multiplicateur , v.y / multiplicateur);
        }
        /// <summary>
        /// modifie le type de chaque champ du vecteur
        /// </summary>
        public static Vector3 ToV3( this Vector3Int v , float multiplicateur ) {
            return new Vector3(v.x / multiplicateur , v.y / multiplicateur , v.z / multiplicateur);
        }
        #endregion
        #region operations
        /// <summary>
        /// convert vector2 to vector3 projected on horizontal plane (x,?,y)
        /// </summary>
        public static Vector3 xz( this Vector2 vector ) { return new Vector3(vector.x , 0 , vector.y); }
        /// <summary>
        /// convert vector3 to vector2 projected on horizontal plane (x,?,z)
        /// </summary>
        public static Vector2 xz( this Vector3 vector ) { return new Vector2(vector.x , vector.z); }
        /// <summary>
        /// convert vector2 to vector3 projected on horizontal plane (y,?,y)
        /// </summary>
        public static Vector3 yz( this Vector2 vector ) { return new Vector3(0 , vector.x , vector.y); }
        /// <summary>
        /// convert vector3 to vector2 projected on horizontal plane (y,?,z)
        /// </summary>
        public static Vector2 yz( this Vector3 vector ) { return new Vector2(vector.y , vector.z); }
        public static Vector3 xzy( this Vector3 v ) {
            return new Vector3(
                v.x ,
                v.z ,
                v.y
                );
        }
        public static Vector3 yxz( this Vector3 v ) {
            return new Vector3(
                v.y ,
                v.x ,
                v.z
                );
        }
        public static Vector3 zyx( this Vector3 v ) {
            return new Vector3(
                v.z ,
                v.y ,
                v.x
                );
        }




        /// <summary>
        /// v is a copy of the caller's struct, so the caller's vector is untouched and only the
        /// returned value has the component zeroed. The other helpers that assign to v below work
        /// the same way.
        /// </summary>
        public static Vector3 MaskX( this Vector3 v ) {
            v.x = 0;
            return v;
        }
        public static Vector3 MaskY( this Vector3 v ) {
            v.y = 0;
            return v;
        }
        public static Vector3 MaskZ( this Vector3 v ) {
            v.z = 0;
            return v;
        }

        #region directions

        public static Vector3 Direction( this Vector3 v , Vector3 target ) {
            return target - v;
        }
        /// <summary>
        /// The Vector2 difference is widened to a Vector3 with z = 0, whereas DirectionTo for
        /// Vector2 returns a Vector2.
        /// </summary>
        public static Vector3 Direction( this Vector2 v , Vector2 target ) {
            return target - v;
        }
        /// <summary>
        /// Both Transforms must be non-null and not destroyed, because reading position otherwise
        /// throws.
        /// </summary>
        public static Vector3 Direction( this Transform v , Transform target ) {
            return target.position - v.position;
        }
        public static Vector3 Direction( this Transform v , Vector3 target ) {
            return target - v.position;
        }

        public static Vector3 DirectionTo( this Vector3 v , Vector3 target ) {
            return target - v;
        }
        public static Vector2 DirectionTo( this Vector2 v , Vector2 target ) {
            return target - v;
        }
        public static Vector3 DirectionTo( this Transform v , Transform target ) {
            return target.position - v.position;
        }
        public static Vector3 DirectionTo( this Transform v , Vector3 target ) {
            return target - v.position;
        }

        #endregion

        /// <summary>
        /// tourne le vecteur en gardant sa norme
        /// </summary>
        public static Vector2 Rotate( this Vector2 v , float degrees ) {
            // The length is read before normalizing and multiplied back, so only the angle
            // changes.
            float radius = v.magnitude;
            return utils.degreeToVector2(
                utils.Vector2ToDegree(v.normalized , true , true) + degrees , true , true
                ) * radius;
        }

        /// <summary>
        /// retourne l'absolu avec mathf.abs de chaque vecteur
        /// </summary>
        public static Vector3 Abs( this Vector3 v ) {
            v.x = Mathf.Abs(v.x);
            v.y = Mathf.Abs(v.y);
            v.z = Mathf.Abs(v.z);
            return v;
        }
        /// <summary>
        /// retourne l'absolu avec mathf.abs de chaque vecteur
        /// </summary>
        public static Vector2 Abs( this Vector2 v ) {
            v.x = Mathf.Abs(v.x);
            v.y = Mathf.Abs(v.y);
            return v;
        }
        /// <summary>
        /// Redéfinit les composants du vecteur dans 
        /// les limite de 0 et 1
        /// </summary>
        public static Vector3 Clamp01( this Vector3 v ) {
            v.x = Mathf.Clamp01(v.x);
            v.y = Mathf.Clamp01(v.y);
            v.z = Mathf.Clamp01(v.z);
            return v;
        }
        /// <summary>
        /// Redéfinit les composants du vecteur dans 
        /// les limite de 0 et 1
        /// </summary>
        public static Vector2 Clamp01( this Vector2 v ) {
            v.x = Mathf.Clamp01(v.x);
            v.y = Mathf.Clamp01(v.y);
            return v;
        }

        /// <summary>
        /// Redéfinit les composants du vecteur dans 
        /// les limite du vecteur max
        /// </summary>
        public static Vector3 Clamp0X( this Vector3 v , Vector3 Max ) {
            v.x = Mathf.Clamp(v.x , 0 , Max.x);
            v.y = Mathf.Clamp(v.y , 0 , Max.y);
            v.z = Mathf.Clamp(v.z , 0 , Max.z);
            return v;
        }
        /// <summary>
        /// Redéfinit les composants du vecteur dans 
        /// les limite du vecteur max
        /// </summary>
        public static Vector2 Clamp0X( this Vector2 v , Vector2 Max ) {
            v.x = Mathf.Clamp(v.x , 0 , Max.x);
            v.y = Mathf.Clamp(v.y , 0 , Max.y);
            return v;
        }

        /// <summary>
        /// Redéfinit les composants du vecteur dans 
        /// les limite d' un min et max donnés
        /// </summary>
        public static Vector3 Clamp( this Vector3 v , Vector3 Min , Vector3 Max ) {
            v.x = Mathf.Clamp(v.x , Min.x , Max.x);
            v.y = Mathf.Clamp(v.y , Min.y , Max.y);
            v.z = Mathf.Clamp(v.z , Min.z , Max.z);
            return v;
        }
        /// <summary>
        /// Redéfinit les composants du vecteur dans 
        /// les limite d' un min et max donnés
        /// </summary>
        public static Vector2 Clamp( this Vector2 v , Vector2 Min , Vector2 Max ) {
            v.x = Mathf.Clamp(v.x , Min.x , Max.x);
            v.y = Mathf.Clamp(v.y , Min.y , Max.y);
            return v;
        }

        /// <summary>
        /// resize to fit rect
        /// </summary>
        public static Vector2 ClampRect( this Vector2 v , Vector2 Min , Vector2 Max ) {
            // Shrinks by the ratio that brings the oversized side to Max, keeping the aspect:
            // (200,100) with Max (100,100) gives (100,50).
            if (v.x > Max.x) {
                v.y = v.y * (Max.x / v.x);
                v.x = Max.x;
            }
            if (v.y > Max.y) {
                v.x = v.x * (Max.y / v.y);
                v.y = Max.y;
            }

            // Min
            if (v.x < Min.x) {
                // Min is applied after Max, so Min wins when they conflict: (5,20) with Min
                // (10,10) and Max (100,30) gives (10,40). The absolute ratio keeps the other
                // component's sign.
                v.y = v.y * maths.Abs(Min.x / v.x);
                v.x = Min.x;
            }
            if (v.y < Min.y) {
                v.x = v.x * maths.Abs(Min.y / v.y);
                v.y = Min.y;
            }
            return v;
        }
        /// <summary>
        /// Clamp la longueur du vecteur dans la limite 0,1
        /// </summary>
        public static Vector3 ClampMagnitude01( this Vector3 v ) {
            if (v.magnitude > 1) {
                return v.normalized;
            }
            return v;
        }
        /// <summary>
        /// Clamp la longueur du vecteur dans la limite 0,1
        /// </summary>
        public static Vector2 ClampMagnitude01( this Vector2 v ) {
            if (v.magnitude > 1) {
                return v.normalized;
            }
            return v;
        }

        /// <summary>
        /// clamp la longueur du vecteur dans la limite 0,max
        /// </summary>
        public static Vector3 ClampMagnitude0X( this Vector3 v , float max ) {
            // A negative max always passes this test, so a non-zero v comes back reversed with
            // length |max|.
            if (v.magnitude > max) {
                return v.normalized * max;
            }
            return v;
        }
        /// <summary>
        /// clamp la longueur du vecteur dans la limite 0,max
        /// </summary>
        public static Vector2 ClampMagnitude0X( this Vector2 v , float max ) {
            if (v.magnitude > max) {
                return v.normalized * max;
            }
            return v;
        }


        /// <summary>
        /// Bride chaque composant du vecteur entre les valeurs min et max donnés 
        /// sans tenir compte du sens des valeurs (clamp de l'absolus en préservant le signe)
        /// </summary>
        public static Vector3 ClampAbsSigned( this Vector3 v , Vector3 Min , Vector3 Max ) {
            // Mathf.Sign returns 1 for 0, so a zero component with Min above 0 comes back as +Min.
            // For example, x = -3 with Min 1 and Max 2 gives -2.
            v.x = Mathf.Sign(v.x) * Mathf.Clamp(
                Mathf.Abs(v.x) ,
                Min.x ,
                Max.x
            );
            v.y = Mathf.Sign(v.y) * Mathf.Clamp(
                Mathf.Abs(v.y) ,
                Min.y ,
                Max.y
            );
            v.z = Mathf.Sign(v.z) * Mathf.Clamp(
                Mathf.Abs(v.z) ,
                Min.z ,
                Max.z
            );
            return v;
        }


        /// <summary>
        /// Bride chaque composant du vecteur entre les valeurs min et max donnés 
        /// sans tenir compte du sens des valeurs (clamp de l'absolus en préservant le signe)
        /// </summary>
        public static Vector2 ClampAbsSigned( this Vector2 v , Vector2 Min , Vector2 Max ) {
            v.x = Mathf.Sign(v.x) * Mathf.Clamp(
                Mathf.Abs(v.x) ,
                Min.x ,
                Max.x
            );
            v.y = Mathf.Sign(v.y) * Mathf.Clamp(
                Mathf.Abs(v.y) ,
                Min.y ,
                Max.y
            );
            return v;
        }
        /// <summary>
        /// Bride chaque composant du vecteur entre les valeurs min et max donnés 
        /// des composants du vecteur de nombre entier
        /// sans tenir compte du sens des valeurs (clamp de l'absolus en préservant le signe)
        /// </summary>
        public static Vector3 ClampAbsSignedNmlzdir( this Vector3 v , float Min , float Max ) {
            // The bounds are the per-axis share of Min and Max along v's direction, so they act as
            // length limits. v = (3,4,0) with Max 2 gives (1.2,1.6,0), length 2, and with Min 10
            // gives (6,8,0). A zero vector stays zero.
            Vector3 Mina = v.normalized.Abs() * Min;
            Vector3 Maxa = v.normalized.Abs() * Max;
            v.x = Mathf.Sign(v.x) * Mathf.Clamp(
                Mathf.Abs(v.x) ,
                Mina.x ,
                Maxa.x
            );
            v.y = Mathf.Sign(v.y) * Mathf.Clamp(
                Mathf.Abs(v.y) ,
                Mina.y ,
                Maxa.y
            );
            v.z = Mathf.Sign(v.z) * Mathf.Clamp(
                Mathf.Abs(v.z) ,
                Mina.z ,
                Maxa.z
            );
            return v;
        }
        /// <summary>
        /// Bride chaque composant du vecteur entre les valeurs min et max donnés 
        /// des composants du vecteur de nombre entier
        /// sans tenir compte du sens des valeurs (clamp de l'absolus en préservant le signe)
        /// </summary>
        public static Vector2 ClampAbsSignedNmlzdir( this Vector2 v , float Min , float Max ) {
            Vector2 Mina = v.normalized.Abs() * Min;
            Vector2 Maxa = v.normalized.Abs() * Max;
            v.x = Mathf.Sign(v.x) * Mathf.Clamp(
                Mathf.Abs(v.x) ,
                Mina.x ,
                Maxa.x
            );
            v.y = Mathf.Sign(v.y) * Mathf.Clamp(
                Mathf.Abs(v.y) ,
                Mina.y ,
                Maxa.y
            );
            return v;
        }
        /// <summary>
        /// remape le vecteur de l' intervale de limitation min max 
        /// sur l' intervale de nouvellemax nouveau Min
        /// </summary>
        public static Vector3 Remap( this Vector3 vector , Vector3 vMin , Vector3 vMax , Vector3 nvMin , Vector3 nvMax ) {
            return new Vector3(
            maths.Remap(vector.x,vMin.x,vMax.x,nvMin.x,nvMax.x),
            maths.Remap(vector.y,vMin.y,vMax.y,nvMin.y,nvMax.y),
            maths.Remap(vector.z,vMin.z,vMax.z,nvMin.z,nvMax.z)
            );
        }
        /// <summary>
        /// remape le vecteur de l' intervale de limitation min max 
        /// sur l' intervale de nouvellemax nouveau Min avec les imites similaires a unity
        /// </summary>
        public static Vector3 RemapClamped( this Vector3 vector , Vector3 vMin , Vector3 vMax , Vector3 nvMin , Vector3 nvMax ) {
            return new Vector3(
            maths.RemapClamped(vector.x,vMin.x,vMax.x,nvMin.x,nvMax.x),
            maths.RemapClamped(vector.y,vMin.y,vMax.y,nvMin.y,nvMax.y),
            maths.RemapClamped(vector.z,vMin.z,vMax.z,nvMin.z,nvMax.z)
            );
        }

        /// <summary>
        /// remape le vecteur de l' intervale de limitation min max 
        /// sur l' intervale de nouvellemax nouveau Min
        /// </summary>
        public static Vector2 Remap( this Vector2 vector , Vector2 vMin , Vector2 vMax , Vector2 nvMin , Vector2 nvMax ) {
            return new Vector2(
            maths.Remap(vector.x,vMin.x,vMax.x,nvMin.x,nvMax.x),
            maths.Remap(vector.y,vMin.y,vMax.y,nvMin.y,nvMax.y)
            );
        }

        /// <summary>
        /// Remape le vecteur de l' intervale de limitation min max 
        /// sur l' intervale de nouveau max et min avec les imites similaires a unity
        /// </summary>
        public static Vector2 RemapClamped( this Vector2 vector , Vector2 vMin , Vector2 vMax , Vector2 nvMin , Vector2 nvMax ) {
            return new Vector2(
            maths.RemapClamped(vector.x,vMin.x,vMax.x,nvMin.x,nvMax.x),
            maths.RemapClamped(vector.y,vMin.y,vMax.y,nvMin.y,nvMax.y)
            );
        }

        /// <summary>
        /// fonction lerp mais sur chaque composant du vecteur
        /// </summary>
        public static Vector3 Lerp( Vector3 a , Vector3 b , Vector3 t ) {
            // Mathf.Lerp clamps each t to [0,1]: a = (0,0,0), b = (10,10,10), t = (0.5, 2, -1)
            // gives (5, 10, 0).
            return new Vector3(Mathf.Lerp(a.x , b.x , t.x) , Mathf.Lerp(a.y , b.y , t.y) , Mathf.Lerp(a.z , b.z , t.z));
        }
        /// <summary>
        /// fonction lerp mais sur chaque composant du vecteur
        /// </summary>
        public static Vector2 Lerp( Vector2 a , Vector2 b , Vector2 t ) {
            return new Vector2(Mathf.Lerp(a.x , b.x , t.x) , Mathf.Lerp(a.y , b.y , t.y));
        }

        /// <summary>
        ///  modulo de la valeur appliqu?e a tout esles composants du vecteur
        /// </summary>
        public static Vector3 modulo( this Vector3 v , int mod = 360 ) {
            v.x = maths.modulo(v.x , mod);
            v.y = maths.modulo(v.y , mod);
            v.z = maths.modulo(v.z , mod);
            return v;
        }
        /// <summary>
        ///  modulo de la valeur appliqu?e a tout esles composants du vecteur
        /// </summary>
        public static Vector2 Modulo( this Vector2 v , int mod = 360 ) {
            v.x = maths.modulo(v.x , mod);
            v.y = maths.modulo(v.y , mod);
            return v;
        }

        /// <summary>
        /// precise gap on all the 3 dimension
        /// </summary>
        public static Vector3 Gap( this Vector3 v , Vector3 t ) {
            v.x = maths.Gap(v.x , t.x);
            v.y = maths.Gap(v.y , t.y);
            v.z = maths.Gap(v.z , t.z);

            return v;
        }

        /// <summary>
        /// precise gap on all the 2 dimension
        /// </summary>
        public static Vector2 Gap( this Vector2 v , Vector2 t ) {
            v.x = maths.Gap(v.x , t.x);
            v.y = maths.Gap(v.y , t.y);
            return v;
        }

        /// <summary>
        /// precise gap on all the 3 dimension
        /// </summary>
        public static Vector3 EulerGap( this Vector3 v , Vector3 t ) {
            return utils.EulersGap(v , t);
        }


        /// <summary>
        /// precise gap on all the 2 dimension
        /// </summary>
        public static Vector2 EulerGap( this Vector2 v , Vector2 t ) {
            return utils.EulersGap(v , t);
        }

        /// <summary>
        /// retourne la validité de containtement entré la valeur du composant du vecteur a/b
        /// </summary>
        public static bool IsBetween( this Vector2 v , Vector2 a , Vector2 b ) {
            return maths.IsBetween(v.x , a.x , b.x) && maths.IsBetween(v.y , a.y , b.y);
        }

        /// <summary>
        /// retourne la validité de containtement entré la valeur du composant du vecteur a/b
        /// </summary>
        public static bool IsBetween( this Vector3 v , Vector3 a , Vector3 b ) {
            return maths.IsBetween(v.x , a.x , b.x) && maths.IsBetween(v.y , a.y , b.y) && maths.IsBetween(v.z , a.z , b.z);
        }

        public static bool GreaterThanSqr( this Vector2 v , float sqrMagnitude ) {
            // Squared lengths avoid a square root. The comparison is strict, so equal lengths give
            // false.
            return sqrMagnitude < v.x * v.x + v.y * v.y;
        }
        public static bool GreaterThanSqr( this Vector3 v , float sqrMagnitude ) {
            return sqrMagnitude < v.x * v.x + v.y * v.y + v.z * v.z;
        }
        public static bool GreaterThan( this Vector2 v , float magnitude ) {
            // magnitude is squared, so its sign is ignored: GreaterThan(-2) behaves as
            // GreaterThan(2).
            return magnitude * magnitude < v.x * v.x + v.y * v.y;
        }
        public static bool GreaterThan( this Vector3 v , float magnitude ) {
            return magnitude * magnitude < v.x * v.x + v.y * v.y + v.z * v.z;
        }
        public static bool LesserThanSqr( this Vector2 v , float sqrMagnitude ) {
            return sqrMagnitude > v.x * v.x + v.y * v.y;
        }
        public static bool LesserThanSqr( this Vector3 v , float sqrMagnitude ) {
            return sqrMagnitude > v.x * v.x + v.y * v.y + v.z * v.z;
        }
        public static bool LesserThan( this Vector2 v , float magnitude ) {
            return magnitude * magnitude > v.x * v.x + v.y * v.y;
        }
        public static bool LesserThan( this Vector3 v , float magnitude ) {
            return magnitude * magnitude > v.x * v.x + v.y * v.y + v.z * v.z;
        }

        public static bool GreaterThan( this Vector2 v , Vector2 a ) {
            // Compares lengths only, not components, so (3,0) is greater than (0,2).
            return a.x * a.x + a.y * a.y < v.x * v.x + v.y * v.y;
        }
        public static bool GreaterThan( this Vector3 v , Vector3 a ) {
            return a.x * a.x + a.y * a.y + a.z * a.z < v.x * v.x + v.y * v.y + v.z * v.z;
        }
        public static bool GreaterOrEqualThan( this Vector2 v , Vector2 a ) {
            return a.x * a.x + a.y * a.y <= v.x * v.x + v.y * v.y;
        }
        public static bool GreaterOrEqualThan( this Vector3 v , Vector3 a ) {
            return a.x * a.x + a.y * a.y + a.z * a.z <= v.x * v.x + v.y * v.y + v.z * v.z;
        }

        public static bool LesserThan( this Vector2 v , Vector2 a ) {
            return a.x * a.x + a.y * a.y > v.x * v.x + v.y * v.y;
        }
        public static bool LesserThan( this Vector3 v , Vector3 a ) {
            return a.x * a.x + a.y * a.y + a.z * a.z > v.x * v.x + v.y * v.y + v.z * v.z;
        }
        public static bool LesserOrEqualThan( this Vector2 v , Vector2 a ) {
            return a.x * a.x + a.y * a.y >= v.x * v.x + v.y * v.y;
        }
        public static bool LesserOrEqualThan( this Vector3 v , Vector3 a ) {
            return a.x * a.x + a.y * a.y + a.z * a.z >= v.x * v.x + v.y * v.y + v.z * v.z;
        }


        /// <summary>
        /// fait la multiplication de chaque composant des deux vecteurs et retourne le r?sultat
        /// </summary>
        public static Vector2 mult( this Vector2 v , Vector2 v2 ) {
            return new Vector2(v.x * v2.x , v.y * v2.y);
        }

        /// <summary>
        /// retourne : (1-x,1-y)
        /// </summary>
        public static Vector2 oneMinus( this Vector2 v ) {
            // The Vector3 built here has z = 0 and is implicitly converted back to Vector2, so the
            // result is still (1-x, 1-y).
            return new Vector3(1 - v.x , 1 - v.y);
        }

        /// <summary>
        /// fait la division de chaque composant des deux vecteurs et retourne le r?sultat
        /// </summary>
        public static Vector2 divide( this Vector2 v , Vector2 v2 ) {
            // A zero component in v2 gives an infinite or NaN component under float rules rather
            // than an exception.
            return new Vector2(v.x / v2.x , v.y / v2.y);
        }


        /// <summary>
        /// retourne : (1-x,1-y,1-z)
        /// </summary>
        public static Vector3 oneMinus( this Vector3 v ) {
            return new Vector3(1 - v.x , 1 - v.y , 1 - v.z);
        }

        /// <summary>
        /// fait la multiplication de chaque composant des deux vecteurs et retourne le r?sultat
        /// </summary>
        public static Vector3 mult( this Vector3 v , Vector3 v2 ) {
            return new Vector3(v.x * v2.x , v.y * v2.y , v.z * v2.z);
        }


        /// <summary>
        /// fait la division de chaque composant des deux vecteurs et retourne le r?sultat
        /// </summary>
        public static Vector3 divide( this Vector3 v , Vector3 v2 ) {
            return new Vector3(v.x / v2.x , v.y / v2.y , v.z / v2.z);
        }


        /// <summary>
        /// en retourne le Vecteur target (dernier param?tre) moins v ponderer par 
        /// la distance inverse du carr? weight (distance ^ power / weight)
        /// </summary>
        public static Vector3 InverseDistanceWeight( this Vector3 v , Vector3 tar , float weight , float power ) {
            // Power 0 returns v directly, which matches a Lerp factor of 1.
            if (power == 0f) return v;

            Vector3 diff = v.Gap(tar);
            // weight divides a squared length, so a diff of length 2 with weight 4 gives 1.
            float distWeighted = diff.sqrMagnitude / weight;
            // Vector3.Lerp clamps t to [0,1]. Once the weighted distance raised to power reaches 1
            // the result is v, and as it falls toward 0 the result approaches tar.
            return Vector3.Lerp(tar , v , Mathf.Pow(distWeighted , power));
        }

        /// <summary>
        /// retourne la valeur ponderer par la distance inverse par rapport au repere
        /// </summary>
        public static Vector3 InverseDistanceWeight( this Vector3 v , float weight , float power ) {
            if (power == 0f) return v;
            // weight divides the squared length, so a v of length 2 with weight 4 gives 1 before
            // power is applied.
            float distWeighted = v.sqrMagnitude / weight;
            return v * maths.OneMinus(maths.Clamp01(Mathf.Pow(distWeighted , power)));
        }




        /// <summary>
        /// retourne la valeur ponderer par la distance inverse par rapport au repere
        /// </summary>
        public static Vector3 InverseDistanceWeight( this Vector3 v , float weight , float power , out float value ) {
            // value starts at 1 so callers read a factor of 1 when power is 0, matching the
            // unscaled v returned.
            value = 1;
            if (power == 0f) return v;

            float distWeighted = v.sqrMagnitude / weight;
            value = maths.OneMinus(maths.Clamp01(Mathf.Pow(distWeighted , power)));
            return v * value;
        }
        #endregion
    }
}
