/*
 * Progress sink for map generation that resets the bar, advances by steps and sets status text.
 */
namespace CropRecordsPCL.WaterModel
{
	public interface IHydrologyMaps_Generator_ProgressUpdater
	{
		public void ResetProgressBar();

		public void UpdateProgress(int numSteps);

		public void UpdateStatusMessage(string statusMessage);
	}
}
