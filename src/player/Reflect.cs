/*
 * While Space is held, traces a path from the object toward the mouse using 2D circle casts that
 * reflect off colliders in lm, and draws it on lr. The path grows with hold time up to maxDist.
 * Releasing Space starts a coroutine that moves the object along the path, and input is ignored
 * until it finishes.
 */
using SylaLio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Reflect : MonoBehaviour
{
    public LayerMask lm = ~(0);
    public LineRenderer lr;
    public float radius = 0.5f, maxDist = 10;
    [Range(1, 25)]
    public float _unitsPerSecond = 5;

    [Range(1,10)]
    public float _loadUnitsPerSecond = 5;

    public AnimationCurve _movementCurve;

    public bool useCentroids = true;

    public List<Vector3> points;
    public bool isMoving = false;

    public void SetMaxDist(float f)
    {
        maxDist = f;
    }
    public float stamp;

    void Update()
    {
        if (isMoving) return;
        if (Input.GetKeyDown(KeyCode.Space))
        {
            stamp = Time.unscaledTime;
        }
        if (Input.GetKey(KeyCode.Space))
        {
            var time = Time.unscaledTime - stamp;
            // Length grows with the square of hold time. With _loadUnitsPerSecond 5, 0 s gives
            // 0.05 × maxDist, 0.3 s gives 0.5 × maxDist, and about 0.44 s reaches the full
            // maxDist.
            float currDist = (((time * time) + 0.01f) * _loadUnitsPerSecond).Clamp01() * maxDist;

            var cam = Camera.main;
            var pos = transform.position;
            var mouse = cam.ScreenToWorldPoint(Input.mousePosition);
            mouse.z = 0;
            Vector3 dir = (mouse - transform.position).normalized;

            points = new List<Vector3>();

            points.Add(transform.position);

            var startInColliders = Physics2D.queriesStartInColliders;
            // Turned off so a cast that starts inside a collider ignores it; the previous setting
            // is restored after the loop.
            Physics2D.queriesStartInColliders = false;
            while (currDist>0)
            {
                var hit = Physics2D.CircleCast(pos, radius, dir, currDist, lm);
                if (hit.collider != null)
                {
                    // useCentroids records where the circle's centre stops instead of the contact
                    // point.
                    points.Add(useCentroids && !Input.GetKeyUp(KeyCode.Space) ? hit.centroid : hit.point);
                    dir = Vector2.Reflect(dir, hit.normal);

                    // The remaining distance shrinks by the distance travelled to the centroid,
                    // and the next cast starts 0.01 off the surface along the normal.
                    currDist -= Vector2.Distance(pos, hit.centroid);
                    pos = hit.centroid + hit.normal *  0.01f;

                }
                else
                {
                    break;
                }
            }
            Physics2D.queriesStartInColliders = startInColliders;
            // Whatever distance is left is spent in a straight line from the last point.
            points.Add(points[^1] + dir*currDist);
        }

        if (Input.GetKeyUp(KeyCode.Space))
        {
            StartCoroutine(Movement());
        }
        else
        {
            lr.SetPositionsList(points);
        }

    }

    /// <summary>
    /// Returns the segment where the cumulative length first exceeds distance, plus the fraction
    /// along it. For points (0,0), (3,0), (3,4) and distance 5, this is the second segment at 0.5.
    /// Past the end it gives the last point and 1; an empty list gives zero and 0.
    /// </summary>
    public float GetPoints(float distance, out Vector3 p1, out Vector3 p2)
    {
        var totalDist = 0.0f;
        var prevDist = 0.0f;
        for (int i = 1; i < points.Count; i++)
        {
            prevDist = totalDist;
            totalDist += Vector3.Distance(points[i - 1], points[i]);
            if (totalDist > distance)
            {
                p1 = points[i - 1];
                p2 = points[i];

                return distance.RemapClamped(prevDist, totalDist, 0, 1);
            }
        }
        if (points != null && points.Count > 0)
        {
            p1 = p2 = points[^1];
            return 1;
        }
        else
        {
            p1 = p2 = Vector3.zero;
            return 0;
        }
    }
    public Vector3 GetPoints(float distance)
    {
        var f = GetPoints(distance, out Vector3 p1, out Vector3 p2);
        return Vector3.Lerp(p1, p2, f);
    }

    IEnumerator Movement()
    {
        isMoving = true;

        var _totalDistance = 0.0f;
        for (int i = 1; i < points.Count; i++)
        {
            _totalDistance += Vector3.Distance(points[i - 1], points[i]);
        }
        float t = 0;
        while (t < 1)
        {
            // Progress advances by _unitsPerSecond / total length per second, so a 10-unit path at
            // 5 units per second takes 2 s; _movementCurve maps progress to distance along the
            // path.
            t = (t + Time.deltaTime / _totalDistance * _unitsPerSecond).Clamp01();
            transform.position = GetPoints(_movementCurve.Evaluate(t) * _totalDistance);
            yield return null;
        }

        isMoving = false;
    }

}
