/*
 * Progress reporting for a workflow: set status text, advance by steps, reset, jump to the
 * maximum, or set the message and steps together.
 */
namespace CropRecordsPCL.SwatMaps.WorkFlow
{
	public interface IWorkFlowStatusUpdater
	{
		void UpdateStatusMessage(string statusMessage);

		void UpdateProgress(int numSteps);
		void ResetProgress();

		void SetMaxProgress();

		void UpdateStatusMessageAndProgress(string statusMessage, int numSteps);
	}
}
