/*
 * Collection helpers for random picks, deduplication and truncation, plus tools for polylines
 * stored as lists or arrays of Vector3: path length, the point at a fraction of that length,
 * inverse-distance weighting of values keyed by position, and several corner-rounding smoothers.
 * The smoothers share one scheme. They copy the input and pad it for closed loops, then compute
 * for each interior point an entry point a and an exit point b on its two segments, and emit a
 * quadratic Bézier from a through that point to b. SmoothTyped picks the variant from a
 * LineSmoothType. Smooth, SmoothTangeants and SmoothAnchored first replace each interior point by
 * a pair of control points and round the corners of that doubled polyline instead. None of the
 * smoothers modifies the caller's list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SylaLio
{
    public static class ListsExtensions
    {
        /// <summary>
        /// Draws a value in [min, max) that is not in used, adds it to used and returns it, drawing
        /// again recursively on a hit; Random.Range on ints excludes max. The full-check counts
        /// entries, so it holds only while used contains distinct values from that range. Example:
        /// min 0, max 3, used {0, 2}: draws repeat until 1, and used becomes {0, 2, 1}. The next
        /// call sees 3 &gt;= 3, logs an error and returns 0, which is itself a value in the range.
        /// </summary>
        public static int FindRandomInt(List<int> used, int min, int max, bool checkAll = true)
        {
            if (used.Count >= max - min)
            {
                Debug.LogError("FindRandomInt : all allowed slots are used, return 0");
                return 0;
            }
            else
            {
                int rand = Random.Range(min, max);
                if (used.Exists((d) => { return d == rand; }))
                {
                    return FindRandomInt(used, min, max, false);
                }
                else
                {
                    used.Add(rand);
                    return rand;
                }
            }

        }

        public static IEnumerable<T> ToList<T>(IEnumerable<T> array)
        {
            return new List<T>(array);
        }

        /// <summary>
        /// The class constraint lets an empty list yield null instead of throwing.
        /// </summary>
        public static T GetRandom<T>(this List<T> l) where T : class
        {
            if (l.Count > 0)
            {
                return l[Random.Range(0, l.Count)];
            }
            return null;
        }

        /// <summary>
        /// There is no empty check: for a zero-length array Random.Range(0, 0) returns 0 and
        /// indexing throws IndexOutOfRangeException.
        /// </summary>
        public static T GetRandom<T>(this T[] l)
        {
            return l[Random.Range(0, l.Length)];
        }
        /// <summary>
        /// Duplicates are removed with the HashSet's default equality comparer. The result follows
        /// the set's enumeration order, which is not guaranteed to be the input order.
        /// </summary>
        public static List<T> RemoveDup<T>(this List<T> l)
        {
            return new HashSet<T>(l).ToList();
        }
        public static T[] RemoveDup<T>(this T[] l)
        {
            return ToList<T>(new HashSet<T>(l)).ToArray();
        }

        /// <summary>
        /// Keeps the first count elements. A count of 0 gives an empty array, a count above the
        /// length makes Array.Copy throw ArgumentException, and a negative count fails when the
        /// array is allocated.
        /// </summary>
        public static T[] Truncate<T>(this T[] l, int count)
        {
            T[] result = new T[count];
            System.Array.Copy(l, 0, result, 0, count);
            return result;
        }

        /// <summary>
        /// Sums the distances between consecutive points, giving the length of the open polyline;
        /// fewer than two points give 0. Example: (0,0,0), (3,0,0), (3,4,0) gives 3 + 4 = 7.
        /// </summary>
        public static float Magnitude(this List<Vector3> v)
        {
            float d = 0;

            for (int x = 0; x < v.Count - 1; x++)
            {
                d += Vector3.Distance(v[x], v[x + 1]);
            }

            return d;
        }

        public static float Magnitude(this Vector3[] v)
        {
            float d = 0;

            for (int x = 0; x < v.Length - 1; x++)
            {
                d += Vector3.Distance(v[x], v[x + 1]);
            }

            return d;
        }

        /// <summary>
        /// Returns the point at fraction t of the path's total length. It walks the segments,
        /// adding up their lengths, until it reaches the segment that contains the target distance
        /// t * l; isLoop adds the closing segment from the last point back to the first. Example:
        /// (0,0,0), (3,0,0), (3,4,0), t = 0.5, open: l = 7 and the target is 3.5. The first segment
        /// (3) does not exceed it and the second does, so the result is Lerp((3,0,0), (3,4,0), 0.5
        /// / 4) = (3, 0.5, 0).
        /// </summary>
        public static Vector3 LerpOver(this List<Vector3> v, float t, bool isLoop = false)
        {
            t = maths.loop(t, 1f);

            if (v.Count == 0) return Vector3.zero;
            // With one point there is no segment to walk, and dividing by a zero total length is
            // avoided.
            if (v.Count == 1) return v[0];

            float l = v.Magnitude();

            if (isLoop) l += (v[0] - v[v.Count - 1]).magnitude;

            float distanceComputed = 0;

            for (int i = 0; i < v.Count - (isLoop ? 0 : 1); i++)
            {
                float d = Vector3.Distance(v[i], v[maths.loop(i + 1, v.Count)]);
                // The test is strict, so a target landing exactly on a joint is taken from the
                // next segment at fraction 0. Vector3.Lerp clamps its fraction to 0..1, so a
                // negative target gives the segment start.
                if (d + distanceComputed > t * l)
                {
                    maths.Map(t * l, 0, l, 0, 1);
                    return Vector3.Lerp(v[i], v[maths.loop(i + 1, v.Count)], ((l * t - distanceComputed) / d));
                }
                else
                {
                    distanceComputed += d;
                }
            }

            // Reached when no segment exceeds the target, for example when t * l equals the full
            // length. The last point is returned even with isLoop.
            return v[v.Count - 1];
        }



        /// <summary>
        /// Largest magnitude of Vector.Gap over consecutive pairs. Starting from 0 means fewer than
        /// two points return 0.
        /// </summary>
        public static float MaxMagnitude(this Vector3[] v)
        {
            float max = 0;

            for (int i = 0; i < v.Length - 1; i++)
            {
                max = Mathf.Max(max, Vector.Gap(v[i], v[i + 1]).magnitude);
            }

            return max;
        }

        public static float MaxMagnitude(this List<Vector3> v)
        {
            float max = 0;

            for (int i = 0; i < v.Count - 1; i++)
            {
                max = Mathf.Max(max, Vector.Gap(v[i], v[i + 1]).magnitude);
            }

            return max;
        }

        /// <summary>
        /// Inverse-distance weighting: each value is weighted by 1 over the squared magnitude of
        /// Vector.Gap between v and its key, and the weighted sum is divided by the sum of the
        /// weights. Example: keys at squared distance 1 (value 10) and 4 (value 20) give (10 + 5) /
        /// (1 + 0.25) = 12. Null or empty input gives 0.
        /// </summary>
        public static float InverseDistanceWeight(this Vector3 v, List<KeyValuePair<Vector3, float>> weights)
        {
            if (weights == null || weights.Count == 0) return 0;

            float weightedSum = 0;
            float weightSum = 0;

            for (int i = 0; i < weights.Count; i++)
            {
                float squaredDistance = Vector.Gap(v, weights[i].Key).sqrMagnitude;
                // A key that coincides with v returns its value at once, before any division by
                // zero.
                if (squaredDistance == 0) return weights[i].Value;
                weightedSum += (weights[i].Value / squaredDistance);
                weightSum += (1 / squaredDistance);
            }

            return weightedSum / weightSum;
        }

        /// <summary>
        /// Raises the squared magnitude to power, so the weight falls off with the gap length to
        /// the 2 * power. Power 1 hands over to the overload above, and power 0 returns 0 rather
        /// than a plain average. Example with the same keys and power 2: (10 + 20/16) / (1 + 1/16)
        /// ≈ 10.59.
        /// </summary>
        public static float InverseDistanceWeight(this Vector3 v, List<KeyValuePair<Vector3, float>> weights, float power)
        {
            if (power == 0 || weights == null || weights.Count == 0) return 0;
            if (power == 1) return InverseDistanceWeight(v, weights);

            float weightedSum = 0;
            float weightSum = 0;

            for (int i = 0; i < weights.Count; i++)
            {
                float poweredDistance = Mathf.Pow(Vector.Gap(v, weights[i].Key).sqrMagnitude, power);
                if (poweredDistance == 0) return weights[i].Value;
                weightedSum += (weights[i].Value / poweredDistance);
                weightSum += (1 / poweredDistance);
            }

            return weightedSum / weightSum;
        }

        /// <summary>
        /// Same walk as the list version, but always open and without passing t through maths.loop
        /// first. Because Vector3.Lerp clamps its fraction, t at or above 1 gives the last point
        /// and t at or below 0 gives the first.
        /// </summary>
        public static Vector3 LerpOver(this Vector3[] v, float t)
        {
            if (v.Length == 0) return Vector3.zero;
            if (v.Length == 1) return v[0];

            float l = v.Magnitude();



            float distanceComputed = 0;

            for (int i = 0; i < v.Length - 1; i++)
            {
                float d = Vector3.Distance(v[i], v[i + 1]);
                if (d + distanceComputed > t * l)
                {
                    maths.Map(t * l, 0, l, 0, 1);
                    return Vector3.Lerp(v[i], v[i + 1], ((l * t - distanceComputed) / d));
                }
                else
                {
                    distanceComputed += d;
                }
            }

            return v[v.Length - 1];
        }

        public static List<Vector3> SmoothTyped(this List<Vector3> p, LineSmoothType lst, int resolution, float length, bool loop = false, float extrapolate = 1f)
        {
            // && binds tighter than ||, so closed paths need at least 3 points and open ones at
            // least 2. Below that, the caller's own list is returned, not a copy.
            if (loop && p.Count < 3 || !loop && p.Count < 2) return p;
            // SmoothDirectionnal maps to SmoothTangeants, and any value not listed falls back to
            // SmoothRelativeLast.
            switch (lst)
            {
                case LineSmoothType.SmoothNormalizedEqual:
                    return p.SmoothNormalizedEqual(resolution, length, loop, extrapolate);
                case LineSmoothType.SmoothNormalized:
                    return p.SmoothNormalized(resolution, length, loop, extrapolate);
                case LineSmoothType.SmoothRelativeLast:
                    return p.SmoothRelativeLast(resolution, length, loop, extrapolate);
                case LineSmoothType.SmoothAnchored:
                    return p.SmoothAnchored(resolution, length, loop, extrapolate);
                case LineSmoothType.SmoothDirectionnal:
                    return p.SmoothTangeants(resolution, length, loop, extrapolate);
                case LineSmoothType.Smooth:
                    return p.Smooth(resolution, length, loop, extrapolate);
                default:
                    return p.SmoothRelativeLast(resolution, length, loop, extrapolate);
            }
        }

        /// <summary>
        /// First builds a control polyline with two points per interior input point, placed before
        /// and after it along an offset x; the split of x between the two sides is weighted by the
        /// lengths of the adjacent segments. Every corner of that control polyline is then rounded
        /// with a quadratic Bézier. Example, open, 3 input points, resolution 4: 4 control points
        /// and 2 rounded corners of 5 points each, plus both ends, give 12 points.
        /// </summary>
        public static List<Vector3> Smooth(this List<Vector3> _p, int resolution, float length, bool loop = false, float extrapolate = 1f)
        {
            var p = new List<Vector3>(_p);
            List<Vector3> pTangeants = new List<Vector3>();
            List<Vector3> smoothed = new List<Vector3>();

            length = maths.Clamp01(length);

            // For closed paths the copy becomes [last, p0 … pn-1, p0], so the loop over interior
            // indices visits every original point with both of its neighbours.
            if (loop)
            {
                p.Insert(0, p[p.Count - 1]);
                p.Add(p[1]);
            }

            if (!loop) pTangeants.Add(p[0]);

            for (int i = 1; i < p.Count - 1; i++)
            {
                // The scale factor is Mathf.Lerp between length and the absolute value of
                // maths.Remap(length, 0, 1, -1, 1), blended by extrapolate. Mathf.Lerp clamps
                // extrapolate to 0..1, so 0 uses length alone.
                Vector3 x = (Vector.Gap(p[i - 1], p[i] + Vector.Gap(p[i - 1], p[i + 1])) / 4) * Mathf.Lerp(length, maths.Abs(maths.Remap(length, 0, 1, -1, 1)), extrapolate);

                Vector3 _a = Vector.Gap(p[i - 1], p[i]) / 4;
                Vector3 _b = Vector.Gap(p[i], p[i + 1]) / 4;

                // w is the incoming segment's share of the two gaps. The offset before p[i] is x *
                // length * w, and the offset after is weighted by maths.OneMinus(w).
                float w = _a.magnitude / (_a.magnitude + _b.magnitude);
                _a = x * length * w;
                _b = x * length * maths.OneMinus(w);

                pTangeants.Add(p[i] - _a);
                pTangeants.Add(p[i] + _b);
            }

            if (!loop) pTangeants.Add(p[p.Count - 1]);

            if (!loop) smoothed.Add(pTangeants[0]);
            else
            {
                // The control polyline of a closed path is padded the same way, so its first and
                // last control points also get rounded corners.
                pTangeants.Insert(0, pTangeants[pTangeants.Count - 1]);  //one for tangeants
                pTangeants.Add(pTangeants[1]);
            }

            for (int i = 1; i < pTangeants.Count - 1; i++)
            {
                // m is half the shorter adjacent segment. With length at most 1, a and b stay
                // within the halves of their segments, so neighbouring corners do not overlap.
                float m = Mathf.Min(Vector3.Distance(pTangeants[i - 1], pTangeants[i]) / 2, Vector3.Distance(pTangeants[i + 1], pTangeants[i]) / 2);

                Vector3 a = pTangeants[i] + (pTangeants[i - 1] - pTangeants[i]).normalized * m * length;
                Vector3 b = pTangeants[i] + (pTangeants[i + 1] - pTangeants[i]).normalized * m * length;

                smoothed.Add(a);

                // Samples the quadratic Bézier from a through the corner to b (the nested Lerp) in
                // steps of 1/resolution, leaving out 0 and 1, which a and b cover. Resolution 4
                // adds j = 0.25, 0.5 and 0.75; resolution 1 or 0 adds nothing.
                for (float j = (1f / resolution); j <= 1 - (1f / resolution); j += 1f / resolution)
                {
                    var pos = Vector3.Lerp(Vector3.Lerp(a, pTangeants[i], j), Vector3.Lerp(pTangeants[i], b, j), j);
                    smoothed.Add(pos);
                }
                smoothed.Add(b);
            }
            if (!loop) smoothed.Add(pTangeants[pTangeants.Count - 1]);
            return smoothed;
        }

        /// <summary>
        /// Same two stages as Smooth, but each control pair sits symmetrically at p[i] ± a, where a
        /// is one eighth of the gap expression, scaled by the same factor and without weighting by
        /// segment lengths.
        /// </summary>
        public static List<Vector3> SmoothTangeants(this List<Vector3> _p, int resolution, float length, bool loop = false, float extrapolate = 1f)
        {
            var p = new List<Vector3>(_p);
            List<Vector3> pTangeants = new List<Vector3>();
            List<Vector3> smoothed = new List<Vector3>();

            length = maths.Clamp01(length);

            if (loop)
            {
                p.Insert(0, p[p.Count - 1]);
                p.Add(p[1]);
            }

            if (!loop) pTangeants.Add(p[0]);

            for (int i = 1; i < p.Count - 1; i++)
            {
                Vector3 a = (Vector.Gap(p[i - 1], p[i] + Vector.Gap(p[i - 1], p[i + 1])) / 8) * Mathf.Lerp(length, maths.Abs(maths.Remap(length, 0, 1, -1, 1)), extrapolate);
                pTangeants.Add(p[i] - a);
                pTangeants.Add(p[i] + a);
            }

            if (!loop) pTangeants.Add(p[p.Count - 1]);

            if (!loop) smoothed.Add(pTangeants[0]);
            else
            {
                pTangeants.Insert(0, pTangeants[pTangeants.Count - 1]);  //one for tangeants
                pTangeants.Add(pTangeants[1]);
            }

            for (int i = 1; i < pTangeants.Count - 1; i++)
            {
                float m = Mathf.Min(Vector3.Distance(pTangeants[i - 1], pTangeants[i]) / 2, Vector3.Distance(pTangeants[i + 1], pTangeants[i]) / 2);

                Vector3 a = pTangeants[i] + (pTangeants[i - 1] - pTangeants[i]).normalized * m * length;
                Vector3 b = pTangeants[i] + (pTangeants[i + 1] - pTangeants[i]).normalized * m * length;

                smoothed.Add(a);

                for (float j = (1f / resolution); j <= 1 - (1f / resolution); j += 1f / resolution)
                {
                    var pos = Vector3.Lerp(Vector3.Lerp(a, pTangeants[i], j), Vector3.Lerp(pTangeants[i], b, j), j);
                    smoothed.Add(pos);
                }
                smoothed.Add(b);
            }
            if (!loop) smoothed.Add(pTangeants[pTangeants.Count - 1]);
            return smoothed;
        }
        /// <summary>
        /// Same as SmoothTangeants, except the symmetric offset is a quarter of Vector.Gap between
        /// the neighbours p[i - 1] and p[i + 1], so p[i] itself does not enter the offset.
        /// </summary>
        public static List<Vector3> SmoothAnchored(this List<Vector3> _p, int resolution, float length, bool loop = false, float extrapolate = 1f)
        {
            var p = new List<Vector3>(_p);
            List<Vector3> pTangeants = new List<Vector3>();
            List<Vector3> smoothed = new List<Vector3>();

            length = maths.Clamp01(length);

            if (loop)
            {
                p.Insert(0, p[p.Count - 1]);
                p.Add(p[1]);
            }

            if (!loop) pTangeants.Add(p[0]);

            for (int i = 1; i < p.Count - 1; i++)
            {
                Vector3 a = (Vector.Gap(p[i - 1], p[i + 1]) / 4) * Mathf.Lerp(length, maths.Abs(maths.Remap(length, 0, 1, -1, 1)), extrapolate);
                pTangeants.Add(p[i] - a);
                pTangeants.Add(p[i] + a);
            }

            if (!loop) pTangeants.Add(p[p.Count - 1]);

            if (!loop) smoothed.Add(pTangeants[0]);
            else
            {
                pTangeants.Insert(0, pTangeants[pTangeants.Count - 1]);  //one for tangeants
                pTangeants.Add(pTangeants[1]);
            }

            for (int i = 1; i < pTangeants.Count - 1; i++)
            {
                float m = Mathf.Min(Vector3.Distance(pTangeants[i - 1], pTangeants[i]) / 2, Vector3.Distance(pTangeants[i + 1], pTangeants[i]) / 2);

                Vector3 a = pTangeants[i] + (pTangeants[i - 1] - pTangeants[i]).normalized * m * length;
                Vector3 b = pTangeants[i] + (pTangeants[i + 1] - pTangeants[i]).normalized * m * length;

                smoothed.Add(a);

                for (float j = (1f / resolution); j <= 1 - (1f / resolution); j += 1f / resolution)
                {
                    var pos = Vector3.Lerp(Vector3.Lerp(a, pTangeants[i], j), Vector3.Lerp(pTangeants[i], b, j), j);
                    smoothed.Add(pos);
                }
                smoothed.Add(b);
            }
            if (!loop) smoothed.Add(pTangeants[pTangeants.Count - 1]);
            return smoothed;
        }

        /// <summary>
        /// Rounds the input corners directly, with no control stage. a and b both sit at m * length
        /// from p[i], where m is half the shorter adjacent segment, so the rounding is symmetric.
        /// </summary>
        public static List<Vector3> SmoothNormalizedEqual(this List<Vector3> _p, int resolution, float length, bool loop = false, float extrapolate = 1f)
        {
            var p = new List<Vector3>(_p);
            List<Vector3> smoothed = new List<Vector3>();

            length = maths.Clamp01(length);

            if (!loop)
            {
                smoothed.Add(p[0]);
            }



            else
            {
                p.Insert(0, p[p.Count - 1]);
                p.Add(p[1]);
            }

            // Moves each interior point by extrapolate times Vector.Gap(e, p[i]), where e is the
            // Bézier's midpoint 0.25a + 0.5p[i] + 0.25b. p is updated in place in index order, so
            // each point's a is computed from an already moved p[i - 1]. Unlike the Mathf.Lerp in
            // the control-point variants, extrapolate is not clamped here.
            if (extrapolate > 0)  // we extrapolate the point - the point elongate itself - this allow to display strokes of smooth the same way we draw them - by default, it strokes in constrained length
            {
                for (int i = 1; i < p.Count - 1; i++)
                {
                    float m = Mathf.Min(Vector3.Distance(p[i - 1], p[i]) / 2, Vector3.Distance(p[i + 1], p[i]) / 2);
                    Vector3 a = p[i] + ((p[i - 1] - p[i]).normalized * m * length);
                    Vector3 b = p[i] + ((p[i + 1] - p[i]).normalized * m * length);

                    Vector3 e = Vector3.Lerp(Vector3.Lerp(a, p[i], 0.5f), Vector3.Lerp(p[i], b, 0.5f), 0.5f);

                    p[i] = p[i] + (Vector.Gap(e, p[i]) * extrapolate);
                }
            }

            for (int i = 1; i < p.Count - 1; i++)
            {
                float m = Mathf.Min(Vector3.Distance(p[i - 1], p[i]) / 2, Vector3.Distance(p[i + 1], p[i]) / 2);
                Vector3 a = p[i] + (((p[i - 1] - p[i]).normalized * m) * length);
                Vector3 b = p[i] + (((p[i + 1] - p[i]).normalized * m) * length);

                smoothed.Add(a);
                for (float j = (1f / resolution); j <= 1 - (1f / resolution); j += 1f / resolution)
                {
                    var pos = Vector3.Lerp(Vector3.Lerp(a, p[i], j), Vector3.Lerp(p[i], b, j), j);

                    smoothed.Add(pos);
                }
                smoothed.Add(b);
            }

            // Open paths end on the last point of p, which the extrapolate pass never moves
            // because it touches only interior indices.
            if (!loop) smoothed.Add(p[p.Count - 1]);
            return smoothed;
        }
        /// <summary>
        /// Like SmoothNormalizedEqual, but each side uses half of its own segment, so a and b may
        /// sit at different distances. With length 1, two neighbouring corners both reach the
        /// midpoint of their shared segment and meet there. Example: segments of 4 and 2 place a at
        /// 2 and b at 1 from p[i].
        /// </summary>
        public static List<Vector3> SmoothNormalized(this List<Vector3> _p, int resolution, float length, bool loop = false, float extrapolate = 1f)
        {
            var p = new List<Vector3>(_p);
            List<Vector3> smoothed = new List<Vector3>();

            length = maths.Clamp01(length);

            if (!loop)
            {
                smoothed.Add(p[0]);
            }



            else
            {
                p.Insert(0, p[p.Count - 1]);
                p.Add(p[1]);
            }

            if (extrapolate > 0)  // we extrapolate the point - the point elongate itself - this allow to display strokes of smooth the same way we draw them - by default, it strokes in constrained length
            {
                for (int i = 1; i < p.Count - 1; i++)
                {
                    float m1 = Vector3.Distance(p[i - 1], p[i]) / 2;
                    float m2 = Vector3.Distance(p[i + 1], p[i]) / 2;
                    Vector3 a = p[i] + (((p[i - 1] - p[i]).normalized * m1) * length);
                    Vector3 b = p[i] + (((p[i + 1] - p[i]).normalized * m2) * length);

                    Vector3 e = Vector3.Lerp(Vector3.Lerp(a, p[i], 0.5f), Vector3.Lerp(p[i], b, 0.5f), 0.5f);

                    p[i] = p[i] + (Vector.Gap(e, p[i]) * extrapolate);
                }
            }

            for (int i = 1; i < p.Count - 1; i++)
            {
                float m1 = Vector3.Distance(p[i - 1], p[i]) / 2;
                float m2 = Vector3.Distance(p[i + 1], p[i]) / 2;
                Vector3 a = p[i] + (((p[i - 1] - p[i]).normalized * m1) * length);
                Vector3 b = p[i] + (((p[i + 1] - p[i]).normalized * m2) * length);

                smoothed.Add(a);
                for (float j = (1f / resolution); j <= 1 - (1f / resolution); j += 1f / resolution)
                {
                    var pos = Vector3.Lerp(Vector3.Lerp(a, p[i], j), Vector3.Lerp(p[i], b, j), j);

                    smoothed.Add(pos);
                }
                smoothed.Add(b);
            }
            if (!loop) smoothed.Add(p[p.Count - 1]);
            return smoothed;
        }
        /// <summary>
        /// Sizes each corner from what the previous corner left over. m1 is the previous corner's
        /// reach (half its shorter adjacent segment), n1 is the incoming segment minus m1, and n2
        /// is capped by both halves and by n1. Example for i = 2 with p0 (0,0,0), p1 (4,0,0), p2
        /// (4,2,0), p3 (10,2,0): m1 = min(2, 1) = 1, n1 = 2 - 1 = 1, n2 = min(1, 3, 1) = 1.
        /// </summary>
        public static List<Vector3> SmoothRelativeLast(this List<Vector3> _p, int resolution, float length, bool loop = false, float extrapolate = 1f)
        {
            var p = new List<Vector3>(_p);
            List<Vector3> smoothed = new List<Vector3>();

            length = maths.Clamp01(length);

            if (!loop)
            {
                smoothed.Add(p[0]);
            }
            else
            {

                p.Insert(0, p[p.Count - 1]);
                p.Add(p[1]);
            }

            if (extrapolate > 0)  // we extrapolate the point - the point elongate itself - this allow to display strokes of smooth the same way we draw them - by default, it strokes in constrained length
            {
                for (int i = 1; i < p.Count - 1; i++)
                {
                    // For i = 1 the index i - 2 is -1, which goes through maths.loop before it is
                    // used.
                    float m1 = Mathf.Min(Vector3.Distance(p[maths.loop(i - 2, p.Count)], p[i - 1]) / 2, Vector3.Distance(p[i], p[i - 1]) / 2);
                    float n1 = Vector3.Distance(p[i - 1], p[i]) - m1;
                    float n2 = Mathf.Min(Vector3.Distance(p[i - 1], p[i]) / 2, Vector3.Distance(p[i + 1], p[i]) / 2, n1);
                    Vector3 a = p[i] + (((p[i - 1] - p[i]).normalized * n1) * length);
                    Vector3 b = p[i] + (((p[i + 1] - p[i]).normalized * n2) * length);

                    Vector3 e = Vector3.Lerp(Vector3.Lerp(a, p[i], 0.5f), Vector3.Lerp(p[i], b, 0.5f), 0.5f);

                    p[i] = p[i] + (Vector.Gap(e, p[i]) * extrapolate);
                }
            }

            for (int i = 1; i < p.Count - 1; i++)
            {
                float m1 = Mathf.Min(Vector3.Distance(p[maths.loop(i - 2, p.Count)], p[i - 1]) / 2, Vector3.Distance(p[i], p[i - 1]) / 2);
                float n1 = Vector3.Distance(p[i - 1], p[i]) - m1;
                float n2 = Mathf.Min(Vector3.Distance(p[i - 1], p[i]) / 2, Vector3.Distance(p[i + 1], p[i]) / 2, n1);
                Vector3 a = p[i] + (((p[i - 1] - p[i]).normalized * n1) * length);
                Vector3 b = p[i] + (((p[i + 1] - p[i]).normalized * n2) * length);

                smoothed.Add(a);
                for (float j = (1f / resolution); j <= 1 - (1f / resolution); j += 1f / resolution)
                {
                    var pos = Vector3.Lerp(Vector3.Lerp(a, p[i], j), Vector3.Lerp(p[i], b, j), j);

                    smoothed.Add(pos);
                }
                smoothed.Add(b);
            }

            if (!loop) smoothed.Add(p[p.Count - 1]);
            return smoothed;
        }

    }
}
