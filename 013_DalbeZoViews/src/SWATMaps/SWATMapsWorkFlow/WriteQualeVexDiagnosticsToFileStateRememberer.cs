/*
 * Stores whether diagnostics are written to a file as an application setting. Setting the flag
 * saves it at once, so the choice survives restarts.
 */
using CropRecordsPCL;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

[SRDISingleton]
public class WriteQualeVexDiagnosticsToFileStateRememberer
{
    public bool GetWriteDiagnosticsToFileState()
    {
        return DalbeZo.Properties.Settings.Default.WriteQualeVexDiagnosticsToFile;
    }

    public void SetWriteDiagnosticsToFileState(bool writeDiagnosticsToFile)
    {
        DalbeZo.Properties.Settings.Default.WriteQualeVexDiagnosticsToFile = writeDiagnosticsToFile;
        // Save writes every changed setting in Settings.Default, not just this one.
        DalbeZo.Properties.Settings.Default.Save();
    }
}
