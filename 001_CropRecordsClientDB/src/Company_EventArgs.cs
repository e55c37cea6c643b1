/*
 * Carries the id of the company an event concerns, defaulting to Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class Company_EventArgs: CR_EventArgs
    {
        public Guid CompanyID = Guid.Empty;

        public Company_EventArgs()
        {

        }
    }
}
