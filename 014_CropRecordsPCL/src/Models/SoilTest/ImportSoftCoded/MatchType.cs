/*
 * Lists match outcomes: none, exact, or a fallback on unit, method or both.
 */
namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded;

public enum MatchType
{
    NoMatch,
    Exact,
    UnitFallback,
    MethodFallback,
    BothFallback,
}
