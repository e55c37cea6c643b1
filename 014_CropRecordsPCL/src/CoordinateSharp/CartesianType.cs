/*
 * Names the two Cartesian forms a coordinate can take: Cartesian and ECEF.
 */
namespace CoordinateSharp;
public enum CartesianType
{
    Cartesian,
    ECEF
}
