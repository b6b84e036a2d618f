/*
 * Asset describing one move: Player walks its movements steps and attacks at the move offset, with
 * mirror giving move with x negated.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ScriptableMove_", menuName = "Data/ScriptableMove", order = 1)]
public class ScriptableMove : ScriptableObject
{
    public Way[] movements = new Way[1];
    public bool allowRotation;
    public bool allowMirror;
    public Vector3Int move = Vector3Int.up;
    public Vector3Int mirror { get { return new Vector3Int(-move.x, move.y, move.z); } }
}
