/*
 * Models a path under Physics2D.gravity and steps along it, circle-casting between samples to find
 * the first contact and the bounce curve that follows it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct GravityCurve
{
    public Vector2 o;
    public Vector2 dir;

    public GravityCurve(Vector2 o, Vector2 dir)
    {
        this.o = o;
        this.dir = dir;
    }

    public Vector3 SampleCurve(float t)
    {
        // With o = (0,0), dir = (2,5), gravity (0,-9.81) and t = 1, this gives (2, 0.095).
        return (o + dir * t + 0.5f * Physics2D.gravity * t * t);
    }

    public RaycastHit2D GetTrajectory(ref List<Vector3> points, out GravityCurve endGC , out float endTime, JumperLine jumper, float velM)
    {
        float maxTime = 10f;

        Vector2 lastPoint = o;
        endTime = 0f;
        while (maxTime > endTime)
        {
            Vector2 point = SampleCurve(endTime);
            //Since circlecast starts from the point, they require to be away so it doesnt end up colliding with itself
            RaycastHit2D hit = Physics2D.CircleCast(lastPoint, 0.5f, (point - lastPoint).normalized, (point - lastPoint).magnitude, jumper.lm);
            if (!hit.transform)
            {
                points.Add(lastPoint);
                lastPoint = point;
            }
            else
            {
                // The bounce starts from the last free sample, not from the contact point. Its
                // velocity is the reflected unit direction scaled by velM.
                endGC = new GravityCurve(lastPoint, velM * Vector2.Reflect((point - lastPoint).normalized, hit.normal));
                lastPoint = hit.centroid + hit.normal * 0.01f;
                points.Add(lastPoint);
                return hit;
            }
            endTime += jumper.timestep;
        }
        // If nothing is hit within 10 seconds, endTime is set to 10 and the returned curve has
        // zero origin and zero direction.
        endTime = maxTime;
        endGC = default(GravityCurve);
        return default(RaycastHit2D);
    }
}
