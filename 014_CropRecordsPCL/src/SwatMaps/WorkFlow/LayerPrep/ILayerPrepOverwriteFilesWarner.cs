/*
 * Shows the file paths about to be overwritten and returns the user's answer as a bool.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep
{
	public interface ILayerPrepOverwriteFilesWarner
	{
		bool WarnUserThatFilesWillBeOverWritten(List<string> filePaths);
	}
}
