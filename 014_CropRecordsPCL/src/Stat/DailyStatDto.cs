/*
 * Adds Day to the monthly stat, giving year, month and day.
 */
using System.Numerics;

namespace CropRecordsPCL.Stat;

public class DailyStatDto<T> : MonthlyStatDto<T> where T : INumberBase<T>
{
    public int Day { get; set; }
}
