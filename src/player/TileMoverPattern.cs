/*
 * Enemy turn logic: Act steps one tile toward the nearest Player, rounded to the closest of four
 * directions. If that tile is unavailable and the player is within 1.5 units, it lunges, damages
 * the player and returns, keeping isMoving true until the second tween ends. Otherwise it tries
 * the next direction, then falls back to TileMover's Act.
 */
using SylaLio;
using UnityEngine;

public class TileMoverPattern : TileMover
{
    public Way[] pattern;
    private int moveIndex = 0;
    public AnimationCurve _scalecurve;
    public bool nextWhenCantAct;


    [SerializeField] private float timeAttack = 0.5f;

    public override void Act()
    {
        IAPatern();
    }

    public void IAPatern()
    {
        Player nearest = null;
        // Only players closer than 100 units are considered; with none, the base Act runs.
        float dist = 100;
        foreach (var player in Player.players)
        {
            var pdist = Vector3.Distance(transform.position, player.transform.position);
            if (pdist < dist)
            {
                nearest = player;
                dist = pdist;
            }
        }
        if (nearest == null)
        {
            base.Act();
            return;
        }

        var dir = nearest.transform.position - transform.position;

        // The angle of the x/z direction is divided by 90, rounded and taken mod 4, then cast to
        // Way.
        var ang = Mathf.RoundToInt(new Vector2(dir.x, dir.z).ToAngle() / 90) % 4;
        Way way = (Way)ang;

        Debug.Log($"{gameObject.name} est à {dist} de {nearest.name}");

        if (onto.TryGetTileDir(way.Angle(), out Tile t, true, true))
        {
            iPA = PA;
            TransitionTo(t);
            // moveIndex cycles through pattern; Max(…, 1) keeps the modulo defined when pattern is
            // empty.
            moveIndex = (moveIndex + 1) % Mathf.Max(pattern.Length, 1);
        }
        else
        {
            if (dist < 1.5f)
            {
                var origin = transform.position;
                isMoving = true;

                Tween.DoTween(t =>
                {
                    // dir is not normalised, so the lunge reaches a quarter of the way to the
                    // player before easing back.
                    transform.position = origin + dir * (t.Ease(EaseType.InOut, EaseFunc.Quart) * 0.25f);
                    Bump(t / 2);
                }, timeAttack, () =>
                {
                    nearest.GetComponent<CharacterHealth>().TakeDamage(_characterDamage);
                    Tween.DoTween(t =>
                    {
                        transform.position = origin + dir * ((1-t).Ease(EaseType.InOut, EaseFunc.Quart) * 0.25f);
                        Bump(t / 2);
                    }, timeAttack, () =>
                    {
                        isMoving = false;
                    });
                }, 0.5f);
                return;
            }

            way = (Way)((ang + 1) % 4);

            if (onto.TryGetTileDir(way.Angle(), out t, true, true))
            {
                iPA = PA;
                TransitionTo(t);
                moveIndex = (moveIndex + 1) % Mathf.Max(pattern.Length, 1);
                return;
            }

            base.Act();

            if (nextWhenCantAct)
                moveIndex = (moveIndex + 1) % Mathf.Max(pattern.Length, 1);
        }
    }
}
