/*
 * Carries the farm, role and contact IDs of a changed contact role.
 */
using System;

namespace CropRecordsClientDB
{
    public class FarmContactRole_EventArgs : CR_EventArgs
    {


		public Guid FarmID = Guid.Empty;
		public Guid FarmContactRoleID = Guid.Empty;
		public Guid FarmContactID = Guid.Empty;
    }
}
