/*
 * Holds one statistic of any numeric type T that is constrained to INumberBase<T>.
 */
namespace CropRecordsPCL.Stat
{
	public interface ISimpleStat<T> where T : System.Numerics.INumberBase<T>
	{
		T Stat { get; set; }
	}
}
