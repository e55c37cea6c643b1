/*
 * A minimal log sink, with one method to append a message and one to clear the logs.
 */
namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep
{
	public interface ILayerPrepLogger
	{
		void Log(string msg);
		void ClearLogs();
	}
}
