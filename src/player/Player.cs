/*
 * Player-controlled TileMover. Each frame when no tween of its own is running, it clears last
 * frame's highlights and lookup tables. Then, if no other mover is moving, it rebuilds reachable
 * tiles from moves and enemy tiles from attack or sAttack. Space ends the action and raises
 * onPlayerAct, while a left click on the tile plane walks along the stored path, attacks, or picks
 * up. Under an enabled TileMoverManager it only runs while isMoving is true, which Act sets, and
 * Transition animates the walk along poses with a squash-and-stretch scale.
 */
using SylaLio;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Player : TileMover
{
    /// <summary>
    /// Every enabled Player, added in OnEnable and removed in OnDisable; TileMoverPattern scans it
    /// for the nearest player.
    /// </summary>
    public static List<Player> players = new List<Player>();
    /// <summary>
    /// Set in Awake, so with several players it holds whichever woke last.
    /// </summary>
    public static Player currentPlayer;

    /// <summary>
    /// Raised with the player and the tile it walked to, or with onto when Space ends the action;
    /// ActWithPlayer listens to it.
    /// </summary>
    public static OnPlayerAction onPlayerAct;

    protected ITween currentTween => moving;

    /// <summary>
    /// When false, CheckCPath stops a move at the first step TryGetTileDir refuses.
    /// </summary>
    [SerializeField] private bool canGoThroughOtherPlayers = true;
    [SerializeField] private bool checkForPathCollision;
    /// <summary>
    /// When true every step tile of a move becomes walkable; when false only the final tile counts,
    /// and a blocked final tile may become a pick-up or target entry.
    /// </summary>
    [SerializeField] private bool checkForPathSteps;
    public GameObject _charachterMode;

    /// <summary>
    /// moves feed walking, attack the normal target search, and sAttack the search used while
    /// _specialAttack is on.
    /// </summary>
    public List<ScriptableMove> moves;
    public List<ScriptableMove> attack;
    public List<ScriptableMove> sAttack;

    /// <summary>
    /// walkable and the dictionaries below are cleared and rebuilt in each Update that passes the
    /// tween check.
    /// </summary>
    HashSet<Tile> walkable = new HashSet<Tile>();
    /// <summary>
    /// Per tile, the world positions of each step from onto, excluding the start; the first path
    /// found for a tile is kept.
    /// </summary>
    Dictionary<Tile, Vector3[]> walkPath = new Dictionary<Tile, Vector3[]>();
    Dictionary<Tile, KeyValuePair<TileTarget, Vector3[]>> targetsMovers = new();
    Dictionary<Tile, TileTarget> ennemisInRange = new();
    Dictionary<Tile, KeyValuePair<TilePickable, Vector3[]>> interactableMovers = new Dictionary<Tile, KeyValuePair<TilePickable, Vector3[]>>();
    public Vector3 pickOffset;
    private TilePickable pickedObject;
    public bool _specialAttack;

    /// <summary>
    /// Path for Transition: the current position followed by the walkPath steps; null means a
    /// straight line to targetTile.
    /// </summary>
    Vector3[] poses;

    protected override void Awake()
    {
        base.Awake();
        currentPlayer = this;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        players.Add(this);
    }
    private void OnDisable()
    {
        players.Remove(this);
    }

    [PlayButton("Move up", Way.up)]
    [PlayButton("Move down", Way.down)]
    [PlayButton("Move right", Way.right)]
    [PlayButton("Move left", Way.left)]
    public void TryMoveDebug(Way way)
    {
        // Clearing poses makes Transition use the straight line rather than a stale click path.
        poses = null;
        TryMoveDir(way.Angle());
    }

    public override void Act()
    {
        // Sets iPA to PA and raises isMoving; Attack decrements iPA and clears isMoving when it
        // reaches zero.
        isMoving = true;
        iPA = PA;
    }

    /// <summary>
    /// True when any mover other than this one has isMoving set; Update waits until it is false.
    /// </summary>
    bool anyMoving
    {
        get
        {
            foreach (var item in movers)
            {
                if(item != this && item.isMoving) return true;
            }
            return false;
        }
    }

    private void Update()
    {

        // Nothing is cleared or recomputed while a tween is running, so the highlights stay lit
        // during the move.
        if (currentTween != null && !currentTween.isDead)
            return;

        {
            // Unhighlights the previous frame's walkable and enemy tiles before the tables are
            // emptied, so only fresh results stay lit.
            foreach (var tile in walkable)
            {
                tile.Highlight(false, false);
            }
            foreach (var item in ennemisInRange)
            {
                item.Key.Highlight(false,false);
            }
            walkable.Clear();
            walkPath.Clear();
            targetsMovers.Clear();
            interactableMovers.Clear();
            ennemisInRange.Clear();

            // With an enabled TileMoverManager the player acts only during its turn, when isMoving
            // is true; without one it runs every frame.
            if (!isMoving)
            {
                if (TileMoverManager.IsInitialized && TileMoverManager.Instance.enabled)
                    return;
            }
        }
        if (anyMoving)
            return;

        // Walkable tiles are computed first; on a click they take precedence over enemy and
        // pick-up tiles.
        CheckWithCollisions();
        CheckAttacks();

        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Space ends the action: isMoving turns false and onto is reported as the tile
                // acted on.
                isMoving = false;
                if(onPlayerAct!=null) onPlayerAct(this,onto);
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Without a TileManager the game is treated as 2D: the click plane is z = 0
                // (normal Vector3.back); otherwise it is y = 0 (normal Vector3.up).
                var is2D = !TileManager.IsInitialized || TileManager.Instance.plane == AxisPlane.xy;
                Plane plane = new Plane(is2D ? Vector3.back : Vector3.up, Vector3.zero);

                if (plane.Raycast(ray, out float distance))
                {
                    Tile t = Tile.GetTileAt(ray.GetPoint(distance), false);

                    if(t==null)
                        return;

                    if (walkable.Contains(t))
                    {


                        if (walkPath.TryGetValue(t, out Vector3[] path))
                        {
                            // poses holds one more point than the path: for a two-step path it is
                            // [current position, step 1, step 2].
                            poses = new Vector3[path.Length+1];
                            poses[0] = transform.position;
                            for (int i = 0; i < path.Length; i++)
                            {
                                poses[1 + i] = path[i];
                            }
                        }
                        else
                        {
                            poses = null;
                        }

                        TransitionTo(t);
                        if (onPlayerAct != null) onPlayerAct(this, t);

                        // Y is zeroed so the model turns only around the vertical axis.
                        var facing = t.position - transform.position;
                        facing.y = 0;
                        _charachterMode.transform.rotation = Quaternion.LookRotation(facing);
                    }
                    else
                    {
                        // An enemy in range is attacked with AttackAll in special mode and with
                        // AttackTo otherwise; failing that, a pick-up tile is taken.
                        if (ennemisInRange.ContainsKey(t))
                        {
                            if (_specialAttack)
                                AttackAll(t, ennemisInRange[t]);
                            else
                                AttackTo(t, ennemisInRange[t]);
                        }
                        else if (interactableMovers.ContainsKey(t))
                            Take(interactableMovers[t].Key);
                    }

                }
            }
        }
        // In special mode the hovered tile is sent to SpecialHighLight while the button is up; in
        // every other case SpecialHighLight gets null.
        if (_specialAttack && !Input.GetMouseButton(0))
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            var is2D = !TileManager.IsInitialized || TileManager.Instance.plane == AxisPlane.xy;
            Plane plane = new Plane(is2D ? Vector3.back : Vector3.up, Vector3.zero);

            if (plane.Raycast(ray, out float distance))
            {
                Tile t = Tile.GetTileAt(ray.GetPoint(distance));
                
                SpecialHighLight(t);
                
            }
            else
            {
                SpecialHighLight(null);
            }
        }
        else
        {
            SpecialHighLight(null);
        }
    }

    protected virtual void SpecialHighLight(Tile t)
    {
        if (t != null)
        {

        }

    }

    /// <summary>
    /// Moves in a straight line to the enemy tile; the callback refreshes onto from GetTileOn and
    /// then calls Attack.
    /// </summary>
    public virtual void AttackTo(Tile t, TileTarget target)
    {
        poses = null;
        TransitionTo(t, () =>
        {
            onto = GetTileOn();
            Attack(target);
        });
    }

    public virtual void AttackAll(Tile t, TileTarget target)
    {
        Debug.Log("AttackAll");
    }

    protected virtual void Attack(TileTarget target)
    {
        if (moving != null && !moving.isDead) return;

        Debug.Log("attacking : " + target.name, target.gameObject);

        transform.LookAt(target.transform.position);
        isMoving = true;
        // Tween of length 1 whose end callback drops iPA by one and keeps isMoving true while iPA
        // > 0. Example: iPA 2 becomes 1 and the player may act again; the next attack makes it 0
        // and ends the action.
        moving = Tween.DoTween(AttackAnim, 1, () =>
        {
            iPA--;
            isMoving = iPA > 0;

            // The Unity null check skips damage if the target was destroyed during the tween.
            if (target)
            {
                target.GetComponent<CharacterHealth>().TakeDamage(_characterDamage);
            }

        });
    }

    private void AttackAnim(float f)
    {

    }

    void Take(TilePickable pickable)
    {
        Debug.Log("picking : " + pickable.name, pickable.gameObject);
        pickedObject = pickable;
        // The carried object's TileMover is disabled, and the object is parented to the player at
        // localOffset + pickOffset in the player's local space.
        pickable.GetComponent<TileMover>().enabled = false;
        pickable.transform.parent = transform;
        pickable.transform.localPosition = pickable.localOffset + pickOffset;
    }

    public override void EndStore()
    {
        foreach (var tile in walkable)
        {
            tile.Highlight(false, false);
        }
        // Called by TileManager.MoveTiles after the gravity transition; onto becomes the stored
        // tile.
        onto = stored;
    }

    public override void Transition(float t)
    {
        if (poses == null || poses.Length == 0)
        {
            // Without poses this is a straight lerp from origin to targetTile, eased by moveCurve.
            transform.position = Vector3.Lerp(origin, targetTile.transform.position, moveCurve.Evaluate(t));
        }
        else
        {
            transform.position = poses.LerpOver(moveCurve.Evaluate(t));
        }

        var sc = scaleCurve.Evaluate(t);
        // Squash and stretch: sc = 0.25 gives scale (0.75, 1.5, 0.75), and sc = 0 restores (1, 1,
        // 1).
        transform.localScale = new Vector3(1 - sc, 1 + sc * 2, 1 - sc);
    }

    /// <summary>
    /// Each attack offset is measured from transform.position, and any tile there holding a
    /// TileTarget is highlighted and stored once in ennemisInRange. sAttack replaces attack while
    /// _specialAttack is on.
    /// </summary>
    void CheckAttacks()
    {
        var is2D = !TileManager.IsInitialized || TileManager.Instance.plane == AxisPlane.xy;

        Debug.Log("checking attacks");

        Tile t;
        TileMover mover;
        if (_specialAttack)
        {
            foreach (var move in sAttack)
            {
                if (move.allowRotation)
                {
                    // allowRotation tries four quarter turns, about z in 2D and about y in 3D. In
                    // 3D, move (1,0,0) at 90 degrees becomes (0,0,-1); in 2D it becomes (0,1,0).
                    for (float i = 0; i < 360; i += 90)
                    {
                        // The assignment sets t and mover, and both must be non-null for the tile
                        // to count.
                        if ((t = Tile.GetTileAt(transform.position + Quaternion.Euler(0, is2D ? 0 : i, is2D ? i : 0) * (Vector3)move.move, out mover, false)) && mover)
                        {
                            TileTarget targ = mover.gameObject.GetComponent<TileTarget>();
                            if (targ && !ennemisInRange.ContainsKey(t))
                            {
                                t.Highlight(true, true);
                                ennemisInRange.Add(t, targ);
                            }

                        }
                        if (move.allowMirror)
                        {
                            if ((t = Tile.GetTileAt(transform.position + Quaternion.Euler(0, is2D ? 0 : i, is2D ? i : 0) * (Vector3)move.mirror, out mover, false)) && mover)
                            {
                                Debug.Log("has mover");

                                TileTarget targ = mover.gameObject.GetComponent<TileTarget>();
                                if (targ && !ennemisInRange.ContainsKey(t))
                                {
                                    t.Highlight(true, true);
                                    ennemisInRange.Add(t, targ);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if ((t = Tile.GetTileAt(transform.position + (Vector3)move.move, out mover, false)) && mover)
                    {
                        Debug.Log("has mover");
    
                        TileTarget targ = mover.gameObject.GetComponent<TileTarget>();
                        if (targ && !ennemisInRange.ContainsKey(t))
                        {
                            t.Highlight(true, true);
                            ennemisInRange.Add(t, targ);
                        }
                    }
                    if (move.allowMirror)
                    {
                        if ((t = Tile.GetTileAt(transform.position + (Vector3)move.mirror, out mover, false)) && mover)
                        {
                            Debug.Log("has mover");
    
                            TileTarget targ = mover.gameObject.GetComponent<TileTarget>();
                            if (targ && !ennemisInRange.ContainsKey(t))
                            {
                                t.Highlight(true, true);
                                ennemisInRange.Add(t, targ);
                                Debug.Log("checking adding TG");
                            }
                        }
                    }
                }
            }
        }
        else
        {
            foreach (var move in attack)
            {
                if (move.allowRotation)
                {
                    for (float i = 0; i < 360; i += 90)
                    {
                        if ((t = Tile.GetTileAt(transform.position + Quaternion.Euler(0, is2D ? 0 : i, is2D ? i : 0) * (Vector3)move.move, out mover, false)) && mover)
                        {
                            TileTarget targ = mover.gameObject.GetComponent<TileTarget>();
                            if (targ && !ennemisInRange.ContainsKey(t))
                            {
                                t.Highlight(true, true);
                                ennemisInRange.Add(t, targ);
                            }

                        }
                        if (move.allowMirror)
                        {
                            if ((t = Tile.GetTileAt(transform.position + Quaternion.Euler(0, is2D ? 0 : i, is2D ? i : 0) * (Vector3)move.mirror, out mover, false)) && mover)
                            {
                                Debug.Log("has mover");

                                TileTarget targ = mover.gameObject.GetComponent<TileTarget>();
                                if (targ && !ennemisInRange.ContainsKey(t))
                                {
                                    t.Highlight(true, true);
                                    ennemisInRange.Add(t, targ);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if ((t = Tile.GetTileAt(transform.position + (Vector3)move.move, out mover, false)) && mover)
                    {
                        Debug.Log("has mover");
    
                        TileTarget targ = mover.gameObject.GetComponent<TileTarget>();
                        if (targ && !ennemisInRange.ContainsKey(t))
                        {
                            t.Highlight(true, true);
                            ennemisInRange.Add(t, targ);
                        }
                    }
                    if (move.allowMirror)
                    {
                        if ((t = Tile.GetTileAt(transform.position + (Vector3)move.mirror, out mover, false)) && mover)
                        {
                            Debug.Log("has mover");
    
                            TileTarget targ = mover.gameObject.GetComponent<TileTarget>();
                            if (targ && !ennemisInRange.ContainsKey(t))
                            {
                                t.Highlight(true, true);
                                ennemisInRange.Add(t, targ);
                                Debug.Log("checking adding TG");
                            }
                        }
                    }
                }
            }
        }



    }
    /// <summary>
    /// Each move is tried unmirrored and, if allowMirror, mirrored; with allowRotation each of
    /// those is tried in four rotations, so up to eight paths per move.
    /// </summary>
    void CheckWithCollisions()
    {
        foreach (var move in moves)
        {
            foreach (bool mirror in move.allowMirror ? new[] { false, true } : new[] { false })
            {
                if (move.allowRotation)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        CheckCPath(move, i, mirror);
                    }
                }
                else
                {
                    CheckCPath(move, 0, mirror);
                }
            }
        }
    }
    /// <summary>
    /// Walks move.movements from onto one Way at a time, each passed through Mirror when mirror is
    /// set and through WayExtension.Rotate with rot. Each reached tile's position is collected in
    /// movements.
    /// </summary>
    void CheckCPath(ScriptableMove move, int rot, bool mirror)
    {
        Tile lastTile = onto;
        var movements = new List<Vector3>();
        int moveLength = move.movements.Length;

        bool goThrough = false;
        TileMover otherMover = null;

        for (int i = 0; i < move.movements.Length; i++)
        {
            Tile nextTile;

            if (mirror)
            {
                // goThrough holds TryGetTileDir's result for this step. When it is false and
                // canGoThroughOtherPlayers is off, i is set to the length so the loop ends after
                // this step is recorded.
                if (!(goThrough = (lastTile.TryGetTileDir((WayExtension.Rotate(move.movements[i].Mirror(), rot)).Angle(), out nextTile, out otherMover)))
                    && !canGoThroughOtherPlayers)
                {
                    i = move.movements.Length; // interupt
                }
            }
            else
            {
                if (!(goThrough = lastTile.TryGetTileDir((WayExtension.Rotate(move.movements[i], rot)).Angle(), out nextTile, out otherMover))
                    && !canGoThroughOtherPlayers)
                {
                    i = move.movements.Length; // interupt
                }
            }
            // A missing tile drops the rest of the path; tiles already added in step mode stay.
            if (nextTile == null) return;

            lastTile = nextTile;
            movements.Add(lastTile.position);

            if (checkForPathSteps)
            {
                if (goThrough)
                {
                    lastTile.Highlight(true, false);
                    walkable.Add(lastTile);
                    // Keeps the first path stored for a tile; later move variants reaching it do
                    // not overwrite it.
                    if (!walkPath.ContainsKey(lastTile) && i <= moveLength)
                        walkPath.Add(lastTile, movements.ToArray());
                }
            }
        }
        // In final-tile mode only the last tile counts: it is walkable if the last step succeeded.
        // Otherwise an occupying mover with TilePickable goes to interactableMovers, or one with
        // TileTarget to targetsMovers.
        if (!checkForPathSteps)
        {
            if (lastTile)
            {
                if (goThrough)
                {
                    lastTile.Highlight(true, false);
                    walkable.Add(lastTile);
                    if (!walkPath.ContainsKey(lastTile))
                        walkPath.Add(lastTile, movements.ToArray());
                }
                else
                {
                    if (otherMover)
                    {
                        var pickable = otherMover.GetComponent<TilePickable>();
                        if (!interactableMovers.ContainsKey(lastTile) && pickable)
                            interactableMovers.Add(lastTile, new KeyValuePair<TilePickable, Vector3[]>(pickable, movements.ToArray()));
                        else if (!targetsMovers.ContainsKey(lastTile) && otherMover.TryGetComponent(out TileTarget target))
                            targetsMovers.Add(lastTile, new KeyValuePair<TileTarget, Vector3[]>(target, movements.ToArray()));

                    }
                }
            }
        }
    }

    /// <summary>
    /// Toggles special mode: it turns on only when PA equals 2, and any call while it is on turns
    /// it off.
    /// </summary>
    public void AttackAllCheck()
    {
        if (!_specialAttack)
        {
            if (PA == 2)
            {
                _specialAttack = true;
            }
            else
            {
                _specialAttack = false;
            }
        }
        else
        {
            _specialAttack = false;
        }
    }
}
