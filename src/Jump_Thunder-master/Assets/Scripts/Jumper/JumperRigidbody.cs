/*
 * Aims a Rigidbody2D jumper. While the mouse is held, time slows and a LineRenderer shows a
 * predicted path with bounces; on release the drag vector becomes the body's velocity. Outside
 * play mode the preview is redrawn every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SylaLio;

[RequireComponent(typeof(Rigidbody2D))]
[ExecuteInEditMode]
public class JumperRigidbody : MonoBehaviour
{
    private Rigidbody2D rb;

    public LineRenderer lr;

    public LayerMask lm = ~0;
    [Range(0.5f, 0.01f)]
    public float timestep = 0.1f;
    [SylaLio.Min(0)]
    public int bounces;
    public Vector3 direction = Vector3.zero;
    public float sensivity = 2f;
    private Vector3 clickPos;
    private List<Vector3> points = new List<Vector3>();
    public float timeScaleLerp = 10f;

    protected void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    protected bool HandleDir()
    {
        Time.timeScale = Mathf.Lerp(Time.timeScale, Input.GetMouseButton(0) ? 0.02f : 1f, Time.unscaledDeltaTime * timeScaleLerp);
        // The press frame is excluded, so direction is only computed after clickPos has been
        // recorded.
        if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
        {
            direction = sensivity * (Camera.main.ScreenToWorldPoint(Input.mousePosition) - clickPos);
            return true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            return true;
        }
        else if (Input.GetMouseButtonDown(0))
        {
            clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        return false;
    }

    protected void Update()
    {
        if (!lr) return;
        // In play mode the preview is only rebuilt while aiming or on the release frame.
        if (!Application.isPlaying || HandleDir())
        {
            GetTrajectory();
            lr.SetPositionsList(points);
            if (Input.GetMouseButtonUp(0))
            {
                rb.velocity = direction;
            }
        }
    }
    private void GetTrajectory()
    {
        points.Clear();
        float endTime = 10f;

        int bouncesCount = 0;
        float t = 0;

        Vector2 curOrigin = transform.position;
        Vector2 curDirection = direction;

        Vector2 lastPoint = curOrigin;
        // t restarts at each bounce, so the 10-second limit applies per segment; sampling stops
        // after bounces + 1 hits.
        while (endTime > t && bouncesCount <= bounces)
        {
            Vector2 point = curOrigin + curDirection * t + 0.5f * Physics2D.gravity * t * t;
            RaycastHit2D hit = Physics2D.CircleCast(lastPoint, 0.5f, (point - lastPoint).normalized, (lastPoint - point).magnitude, lm);
            if (!hit.transform)
            {
                lastPoint = point;
            }
            else
            {
                lastPoint = hit.centroid + hit.normal * 0.01f;
                bouncesCount++;
                t = 0;
                curOrigin = lastPoint;
                // Reflecting a unit vector divided by timestep gives a fixed post-bounce speed of
                // 1/timestep, such as 10 for 0.1, whatever the incoming speed.
                curDirection = Vector2.Reflect((point - lastPoint).normalized / timestep, hit.normal);
            }
            // Every sample is added, contact points included, so the line bends at each bounce.
            points.Add(lastPoint);
            t += timestep;
        }
    }
}
