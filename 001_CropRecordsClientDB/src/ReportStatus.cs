/*
 * Flags, so a report can be both Printed and ReleasedToWeb, value 3.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    [Flags]
    public enum ReportStatus
    {
        NotReleased = 0,
        Printed = 1,
        ReleasedToWeb = 2
    }
}
