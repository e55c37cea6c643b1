/*
 * Root stat: a year and a numeric value of type T.
 */
using System.Numerics;

namespace CropRecordsPCL.Stat;

public class YearlyStatDto<T> : ISimpleStat<T> where T : INumberBase<T>
{
    public int Year { get; set; }

    public T Stat { get; set; }
}
