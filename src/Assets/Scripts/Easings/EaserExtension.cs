/// <summary>
/// Lets a float call Easer.Ease directly, as t.Ease(type, func).
/// </summary>
public static class EaserExtension
{
    public static float Ease(this float t, EaseType _easeType, EaseFunc _easeFunc)
    {
        return Easer.Ease(t, _easeType, _easeFunc);
    }
}
