/// <summary>
/// Two plain enums of easing options, EaseType and EaseFunc, and four serializable structs that
/// hold one such value for each axis of a 2D or 3D vector.
/// </summary>
public enum EaseType
{
    In,
    Out,
    InOut,
    Dome,
    Cloche
}

public enum EaseFunc
{
    Linear,
    Quard,
    Quart,
    EaseSin,
    EaseCos,
    Quint,
    Sinh,
    Atan,
    Sqrt,
    Log
}

[System.Serializable]
public struct Vector3EaseType
{
    public EaseType x, y, z;
}

[System.Serializable]
public struct Vector3EaseFunc
{
    public EaseFunc x, y, z;
}

[System.Serializable]
public struct Vector2EaseType
{
    public EaseType x, y;
}

[System.Serializable]
public struct Vector2EaseFunc
{
    public EaseFunc x, y;
}
