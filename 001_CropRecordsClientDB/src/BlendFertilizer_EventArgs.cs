/*
 * Event data naming a blend fertilizer and its blend, both defaulting to empty GUIDs.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class BlendFertilizer_EventArgs : CR_EventArgs
    {


        public Guid BlendFertilizerID = Guid.Empty;
        public Guid BlendID = Guid.Empty;
    }
}
