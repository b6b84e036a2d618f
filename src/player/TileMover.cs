/*
 * Each enabled mover registers itself in the static movers list, and IsUsed and IsStored scan that
 * list to find which mover stands on, or is stored at, a tile. A move goes through TransitionTo,
 * which sets onto at once and tweens the transform over one second through Transition. When the
 * tween ends it either runs the callback or spends one of the iPA actions. Falls use stored on its
 * own: TryStoreTo pushes it one tile further, TransitStore slides between onto and stored, and
 * EndStore commits stored into onto.
 */
using SylaLio;
using System.Collections.Generic;
using UnityEngine;

public class TileMover : MonoBehaviour
{
    /// <summary>
    /// Shared by every mover; OnEnable adds each one once, and OnDisable and OnDestroy remove it,
    /// so only enabled movers occupy tiles.
    /// </summary>
    public static List<TileMover> movers = new List<TileMover>();

    public bool excludeFromTurnBasedControl;
    public int initiative;
    public int subInitiaive;

    [Tooltip("actions per turn")]
    public int PA = 1;
    [HideInInspector] public int iPA;
    public int _characterDamage = 1;

    public AnimationCurve moveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    /// <summary>
    /// A curve with no keys evaluates to 0, so by default Bump leaves the scale at 1.
    /// </summary>
    public AnimationCurve scaleCurve = new AnimationCurve();

    [HideInInspector] public bool isMoving;
    public ITween moving;
    [HideInInspector] public Vector3 origin;
    [HideInInspector] public Tile targetTile;
    [HideInInspector] public Tile stored;

    private Tile _onto;

    /// <summary>
    /// The tile it stands on (the tile under it until set); stored follows it, but during a fall.
    /// </summary>
    public Tile onto
    {
        get
        {
            // The Unity object check also treats a destroyed tile as unset; reading the tile under
            // the position resets stored too.
            if (!_onto) _onto = stored = GetTileOn();
            return _onto;
        }
        set
        {
            _onto = stored = value;
        }
    }

    public static bool IsUsed(Tile t)
    {
        return IsUsed(t, out _);
    }

    /// <summary>
    /// Returns the first mover in list order whose onto is t; a null or destroyed t never matches.
    /// </summary>
    public static bool IsUsed(Tile t, out TileMover mover)
    {
        foreach (var m in movers)
        {
            if (t && m.onto == t)
            {
                mover = m;
                return true;
            }
        }
        mover = null;
        return false;
    }

    public static bool IsStored(Tile t)
    {
        return IsStored(t, out _);
    }

    public static bool IsStored(Tile t, out TileMover mover)
    {
        foreach (var m in movers)
        {
            if (t && m.onto && m.stored == t) // onto first, so that stored is set
            {
                mover = m;
                return true;
            }
        }
        mover = null;
        return false;
    }

    protected virtual void Awake()
    {
        origin = transform.position;
    }

    protected virtual void OnEnable()
    {
        if (!movers.Contains(this)) movers.Add(this);
    }

    private void OnDisable()
    {
        movers.Remove(this);
    }

    private void OnDestroy()
    {
        movers.Remove(this);
    }

    /// <summary>
    /// Its turn: a plain mover passes.
    /// </summary>
    public virtual void Act()
    {
        isMoving = false;
    }

    public bool TryMoveDir(int angle)
    {
        if (onto && onto.TryGetTileDir(angle, out Tile t, true, true))
        {
            TransitionTo(t);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Moves onto t over a second; then calls onEnd, or else spends an action.
    /// </summary>
    public void TransitionTo(Tile t, System.Action onEnd = null)
    {
        if (moving != null) moving.DiePeacefully();
        origin = transform.position;
        targetTile = t;
        // onto changes before the tween starts, so IsUsed reports the target tile for the whole
        // animation and frees the start tile at once.
        onto = t;
        isMoving = true;
        moving = Tween.DoTween(Transition, 1, () =>
        {
            if (onEnd != null)
            {
                onEnd();
                return;
            }
            // With iPA at 2, the first finished move leaves 1 and isMoving true, and the second
            // leaves 0 and isMoving false.
            iPA--;
            isMoving = iPA > 0;
        });
    }

    public virtual void Transition(float t)
    {
        transform.position = Vector3.Lerp(origin, targetTile.position, moveCurve.Evaluate(t));
        Bump(t);
    }

    public void Bump(float t)
    {
        var sc = scaleCurve.Evaluate(t);
        // With sc at 0.1 the scale is (0.9, 1.2, 0.9): thinner and taller.
        transform.localScale = new Vector3(1 - sc, 1 + sc * 2, 1 - sc);
    }

    public Tile GetTileOn()
    {
        return Tile.GetTileAt(transform.position, false);
    }

    /// <summary>
    /// Falls one tile further that way if that tile is free (TileManager.TryMoveDebug).
    /// </summary>
    public bool TryStoreTo(int angle)
    {
        // Starts from stored rather than onto, so repeated calls chain and each one goes one tile
        // further.
        if (onto && stored.TryGetTileDir(angle, out Tile t, false, true))
        {
            stored = t;
            return true;
        }
        return false;
    }

    public void TransitStore(float t)
    {
        // onto stays the starting tile for the whole fall; only EndStore moves it.
        if (onto) transform.position = Vector3.Lerp(onto.position, stored.position, t);
    }

    public virtual void EndStore()
    {
        onto = stored;
    }
}
