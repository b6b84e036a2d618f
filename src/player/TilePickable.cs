/*
 * Marks a TileMover that Player can carry, placed at localOffset + pickOffset.
 */
using UnityEngine;


[RequireComponent(typeof(TileMover))]
public class TilePickable : MonoBehaviour
{
    public Vector3 localOffset;
}
