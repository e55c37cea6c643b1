using CropRecordsPCL;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

[SRDISingleton]
public class WriteQualeVexDiagnosticsToFileStateRememberer
{
    public bool GetWriteDiagnosticsToFileState()
    {
        return Settings.Default.WriteQualeVexDiagnosticsToFile;
    }

    public void SetWriteDiagnosticsToFileState(bool writeDiagnosticsToFile)
    {
        // Save writes the setting at once, so the choice lasts across restarts.
        Settings.Default.WriteQualeVexDiagnosticsToFile = writeDiagnosticsToFile;
        Settings.Default.Save();
    }
}
