/*
 * Makes a TileMover act whenever any Player acts: Act is attached to Player.onPlayerAct while
 * enabled and detached on disable, ignoring the player and tile it receives.
 */
using SylaLio;
using UnityEngine;


[RequireComponent(typeof(TileMover))]
public class ActWithPlayer : MonoBehaviour
{
    TileMover mover;


    protected void Awake()
    {
        mover = GetComponent<TileMover>();
    }

    protected void OnEnable()
    {
        Player.onPlayerAct += Act;
    }
    protected void OnDisable()
    {
        Player.onPlayerAct -= Act;
    }

    protected void Act(Player player, Tile tile)
    {
        mover.Act();
    }
}
