/*
 * Event arguments carrying the report field, report and bay map IDs, each empty by default.
 */
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB;
public class BayMapReportField_EventArgs : CR_EventArgs
{
    public Guid BayMapReportFieldID = Guid.Empty;
    public Guid BayMapReportID = Guid.Empty;
    public Guid BayMapID = Guid.Empty;
}
