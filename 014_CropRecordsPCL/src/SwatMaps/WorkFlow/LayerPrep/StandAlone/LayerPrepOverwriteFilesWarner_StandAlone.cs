/*
 * Approves every overwrite, so CheckIfFilesCantBeOverwritten never asks to cancel in standalone
 * runs.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone
{
    public class LayerPrepOverwriteFilesWarner_StandAlone : ILayerPrepOverwriteFilesWarner
    {
        public bool WarnUserThatFilesWillBeOverWritten(List<string> filePaths)
        {
            return true;
        }
    }
}
