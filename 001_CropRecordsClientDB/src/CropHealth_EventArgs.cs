/*
 * Event arguments that extend CR_EventArgs with a crop health row ID.
 */
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    public class CropHealth_EventArgs : CR_EventArgs
    {
        public Guid CropHealthID = Guid.Empty;
    }
}
