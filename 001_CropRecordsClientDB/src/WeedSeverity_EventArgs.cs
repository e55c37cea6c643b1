/*
 * Event data carrying the ID of the weed severity that changed. The ID is empty by default.
 */
using System;
using CropRecordsPCL;
namespace CropRecordsClientDB
{
    public class WeedSeverity_EventArgs : CR_EventArgs
    {

        public Guid WeedSeverityID = Guid.Empty;


    }

}
