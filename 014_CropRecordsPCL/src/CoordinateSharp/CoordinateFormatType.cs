using System;
namespace CoordinateSharp;
/// <summary>
/// Coordinate format.
/// </summary>
[Serializable]
public enum CoordinateFormatType
{
    /// <summary>
    /// Decimal Degree (ex: 45.45367 N)
    /// </summary>
    Decimal_Degree,
    /// <summary>
    /// Degree Decimal Minutes (DMM) (ex: 45 27.220 N)
    /// </summary>
    Degree_Decimal_Minutes,
    /// <summary>
    /// Degree Minutes Seconds (ex: 45 27 13.2 N)
    /// </summary>
    Degree_Minutes_Seconds,
    /// <summary>
    /// Unsigned Decimal Number (Read/Write Only)
    /// </summary>
    Decimal
}
