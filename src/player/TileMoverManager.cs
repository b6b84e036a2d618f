/*
 * Gives turns to every TileMover not excluded from turn control, sorted lowest first by
 * initiative*100000 + 5000 + subInitiaive/10. The current mover keeps the turn while isMoving is
 * true. Then the next mover in order, wrapping to the first, is called with Act.
 */
using SylaLio;
using System.Linq;
using UnityEngine;

public class TileMoverManager : Singleton<TileMoverManager>
{

    public TileMover current;

    protected void Update()
    {

        var movers = TileMover.movers.Where(x => !x.excludeFromTurnBasedControl).ToList();

        if (movers.Count == 0)
            return;

        movers = movers.OrderBy(x => x.initiative*100000 + 5000 + (x.subInitiaive / 10f)).ToList();

        if (!current)
        {
            current = movers[0];
            current.Act();
        }

        var indx = movers.IndexOf(current);
        if (!movers[indx.loop(movers.Count)].isMoving)
        {
            indx = (indx + 1) % movers.Count;
            current = movers[indx];
            current.Act();
        }
    }

}
