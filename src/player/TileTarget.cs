using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(TileMover))]
public class TileTarget : MonoBehaviour
{
    public static List<TileTarget> target = new List<TileTarget>();

    private void OnEnable()
    {
        target.Add(this);
    }

    private void OnDisable()
    {
        target.Remove(this);
    }

    public void Targeted(bool isTargeted, Player player)
    {
    }

    public void TakeHit(Player player)
    {
    }
}
