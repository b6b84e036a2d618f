/*
 * Aims and flies a jumper along GravityCurve segments. Holding the mouse slows time and sets
 * direction from the drag, a LineRenderer previews the path with its bounces, and release launches
 * along the previewed curve. Each time a segment's endTime passes, nextCurve takes over with speed
 * cut by bounciness. Outside play mode only the preview is drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using SylaLio;

[ExecuteInEditMode]
public class JumperLine : MonoBehaviour
{
    public AudioSource beat;
    public AudioReverbFilter reverb;
    public Vector2Int reverbLF = new Vector2Int(-1300, 0);
    public Vector2Int reverbHF = new Vector2Int(-700, 0);
    public int reverbLevel = -1454;
    public AudioSource plop;
    public AudioClip[] plops;
    public LineRenderer lr;
    public LayerMask lm = ~0;
    [Range(0.5f, 0.01f)]
    public float timestep = 0.1f;
    [SylaLio.Min(0)]
    public int bounces;
    public Vector3 direction = Vector3.zero;
    public float velocity = 1f;
    public float sensivity = 2f;
    [Range(0, 1)]
    public float bounciness = 0.5f;
    private Vector3 clickPos;
    public float timeScaleLerp = 10f;
    public GravityCurve currentCurve, nextCurve;
    private float timeStamp, endTime;

    protected bool HandleDir()
    {
        bool isDragging = Input.GetMouseButton(0);
        // Time eases toward 0.02 while the button is held and back to 1 at the fixed rate 40 once
        // released.
        Time.timeScale = Mathf.Lerp(Time.timeScale, isDragging ? 0.02f : 1f, Time.unscaledDeltaTime * (isDragging ? timeScaleLerp : 40f));
        // v rises as time slows, which raises the beat volume and moves the reverb toward
        // reverbLevel and toward the y ends of reverbLF and reverbHF.
        float v = 1 - Time.timeScale;
        beat.volume = v;
        reverb.dryLevel = reverbLevel * v;
        reverb.roomLF = SylaLio.maths.Remap(v, 0f, 1f, reverbLF.x, reverbLF.y);
        reverb.roomHF = SylaLio.maths.Remap(v, 0f, 1f, reverbHF.x, reverbHF.y);
        if (Input.GetMouseButton(0))
        {
            direction = sensivity * (Camera.main.ScreenToWorldPoint(Input.mousePosition) - clickPos);
            velocity = direction.magnitude;
        }
        if (Input.GetMouseButtonDown(0))
        {
            clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        // True only when the button is untouched this frame, meaning the player is not aiming.
        return (!Input.GetMouseButtonDown(0) && !Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0));
    }

    protected void Update()
    {
        if (!lr) return;
        bool skip = false;
        GravityCurve gC = currentCurve;
        List<Vector3> points = new List<Vector3>();
        if (Application.isPlaying)
        {
            skip = HandleDir();
            if (velocity > 0.01f)
            {
                // Time.time is scaled, so slow motion while aiming also slows the flight.
                transform.position = currentCurve.SampleCurve(Time.time - timeStamp);
                if (endTime <= (Time.time - timeStamp))
                {
                    gC = currentCurve = nextCurve;
                    // Advancing by endTime instead of resetting to now carries the time past the
                    // bounce over onto the new segment.
                    timeStamp += endTime;
                    skip = false;
                    direction = currentCurve.dir;
                    velocity = direction.magnitude;
                    currentCurve.GetTrajectory(ref points, out nextCurve, out endTime, this, velocity * bounciness);
                    PlayPlop();
                }
                else if (!skip)
                {
                    gC = new GravityCurve(transform.position + Vector3.up * 0.001f, direction);
                }
            }
        }
        else
        {
            gC = new GravityCurve(transform.position + Vector3.up * 0.001f, direction);
        }
        velocity = direction.magnitude;
        // This call only supplies nextCurve and nextEndTime for a launch; the points gathered so
        // far are cleared next.
        gC.GetTrajectory(ref points, out nextCurve, out float nextEndTime, this, velocity * bounciness);
        points.Clear();
        GravityCurve currentGC = gC;
        float tempEndTime;
        float bounceVelocity = 1f;
        // Each drawn segment passes a smaller bounce speed: velocity 10 and bounciness 0.5 give 5,
        // 2.5 and 1.25 over three bounces.
        for (int i = 0; i < bounces; i++)
        {
            currentGC.GetTrajectory(ref points, out currentGC, out tempEndTime, this, bounceVelocity * velocity * bounciness);
            bounceVelocity *= bounciness;
        }
        lr.SetPositionsList(points);
        // Release launches along gC from now, using nextCurve and nextEndTime from the call above
        // as the first bounce.
        if (Input.GetMouseButtonUp(0))
        {
            timeStamp = Time.time;
            endTime = nextEndTime;
            currentCurve = gC;
            PlayPlop();
        }
    }

    public void PlayPlop()
    {
        if (!plop) return;
        plop.clip = plops.GetRandom();
        plop.Play();
    }
}
