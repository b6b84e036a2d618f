/*
 * Bakes adjacency for every tile on Start and drives a debug gravity pass. Each TileMover is asked
 * to store a destination in one direction until no mover reports a change. A coroutine then eases
 * all of them over about one second and finishes each with EndStore. Player reads plane to choose
 * the plane its mouse clicks are raycast against.
 */
using SylaLio;
using TMPro;
using UnityEngine;

public class TileManager : Singleton<TileManager>
{
    public AxisPlane plane;
    [Tooltip("use 6 for hexagons")]
    public int tileSides = 4;
    public SpriteRenderer linkSpritePrefab;
    public bool useDisabledTileObjects;
    /// <summary>
    /// Maps elapsed 0..1 progress to the value handed to every mover's TransitStore.
    /// </summary>
    public AnimationCurve gravityTransition;

    protected override void Awake()
    {
        base.Awake();
    }

    private void Start()
    {

        ResetTiles();
    }

    [PlayButton]
    public void ResetTiles()
    {
        foreach (var tile in Tile.tiles)
        {
            tile?.BakeAdjacentTiles();
        }
    }

    [PlayButton("Fall up", Way.up)]
    [PlayButton("Fall down", Way.down)]
    [PlayButton("Fall right", Way.right)]
    [PlayButton("Fall left", Way.left)]
    public void TryMoveDebug(Way way)
    {
        bool again;
        do
        {
            again = false;
            foreach (var item in TileMover.movers)
            {
                // || short-circuits, so once one mover returns true the rest skip TryStoreTo for
                // this pass; passes repeat until a whole pass returns false.
                again = again || item.TryStoreTo(way.Angle());
            }
        } while (again);
        StartCoroutine(MoveTiles());
    }

    private System.Collections.IEnumerator MoveTiles()
    {

        float t = 0;
        // With time = 1, t gains Time.deltaTime each frame, so the transition lasts about one
        // second.
        float time = 1;
        while (t < 1)
        {
            t = (t + Time.deltaTime / time).Clamp01();
            var tt = gravityTransition.Evaluate(t);
            foreach (var move in TileMover.movers)
            {
                move.TransitStore(tt);
            }
            yield return null;
        }
        foreach (var move in TileMover.movers)
        {
            move.EndStore();
        }
    }

}
