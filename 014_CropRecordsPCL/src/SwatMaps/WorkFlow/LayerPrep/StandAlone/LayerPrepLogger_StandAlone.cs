/*
 * Collects log messages in memory as one string, one line per message. ClearLogs empties it.
 */
using System;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone
{
    public class LayerPrepLogger_StandAlone : ILayerPrepLogger
    {
        private string _layerPrepLogs = string.Empty;

        public void ClearLogs()
        {
            _layerPrepLogs = string.Empty;
        }

        public void Log(string msg)
        {
            // Log("a") then Log("b") leaves "a", newline, "b", newline, using the platform's
            // Environment.NewLine.
            _layerPrepLogs += (msg + Environment.NewLine);
        }
    }
}
