/*
 * Marks a TileMover that Player treats as attackable; the static targets list holds enabled
 * instances, added in OnEnable and removed in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(TileMover))]
public class TileTarget : MonoBehaviour
{
    public static List<TileTarget> targets = new List<TileTarget>();

    private void OnEnable()
    {
        targets.Add(this);
    }

    private void OnDisable()
    {
        targets.Remove(this);
    }

    public void Targeted(bool isTargeted, Player player)
    {
    }

    public void TakeHit(Player player)
    {
    }
}
