/*
 * Event data carrying the three IDs of a company-address link, each defaulting to Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class CompanyAddress_EventArgs : CR_EventArgs
    {
        public Guid CompanyID = Guid.Empty;
        public Guid CompanyAddressID = Guid.Empty;
        public Guid AddressID = Guid.Empty;
    }
}
