/*
 * In each LateUpdate, moves this object a deltaTime * lerpSpeed fraction toward the current tile
 * mover. It does nothing when the manager is uninitialised or disabled, or has no current mover.
 */
using UnityEngine;
using SylaLio;

public class FollowCurrentMover : MonoBehaviour
{
    public float lerpSpeed = 3f;
    protected void LateUpdate()
    {
        if (!Singleton<TileMoverManager>.IsInitialized || !Singleton<TileMoverManager>.Instance.enabled || !Singleton<TileMoverManager>.Instance.current) return;
        transform.position = Vector3.Lerp(transform.position, Singleton<TileMoverManager>.Instance.current.transform.position, Time.deltaTime * lerpSpeed);
    }
}
