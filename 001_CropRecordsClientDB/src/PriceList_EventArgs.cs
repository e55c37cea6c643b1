/*
 * Extends CR_EventArgs with price list and owner IDs, both defaulting to Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class PriceList_EventArgs : CR_EventArgs
    {
        public Guid PriceListID = Guid.Empty;
        public Guid OwnerID = Guid.Empty;
    }
}
