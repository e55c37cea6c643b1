/*
 * Adds Month to the yearly stat; the daily stat builds on it.
 */
using System.Numerics;

namespace CropRecordsPCL.Stat;

public class MonthlyStatDto<T> : YearlyStatDto<T> where T : INumberBase<T>
{
    public int Month { get; set; }
}
