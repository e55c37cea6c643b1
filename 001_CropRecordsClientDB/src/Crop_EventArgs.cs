/*
 * Event data that adds a crop ID, Guid.Empty until set, to CR_EventArgs.
 */
using System;

namespace CropRecordsClientDB
{

    public class Crop_EventArgs : CR_EventArgs
    {
        public Guid CropID = Guid.Empty;
    }
}
