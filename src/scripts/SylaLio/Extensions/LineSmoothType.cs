/*
 * An enum naming six smoothing modes; it holds names only, no behaviour.
 */
namespace SylaLio
{
    public enum LineSmoothType
    {
        Smooth,
        SmoothNormalized,
        SmoothNormalizedEqual,
        SmoothRelativeLast,
        SmoothAnchored,
        SmoothDirectionnal
    }
}
