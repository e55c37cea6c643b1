/*
 * A single parameterless asynchronous entry point; awaiting RunAsync gives no value back to the
 * caller.
 */
using System.Threading.Tasks;

namespace CropRecordsServerDB_Standard.Models.QualeVex.QualeVexIOT
{
	public interface IQualeVexIOTSurfaceSoilMoistureEstimator
	{
		Task RunAsync();
	}
}
