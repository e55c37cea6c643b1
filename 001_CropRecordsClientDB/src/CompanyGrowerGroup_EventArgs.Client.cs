/*
 * Carries a company grower group's identifiers, group name and file sync directory name as event
 * data.
 */
using System;

namespace CropRecordsClientDB
{
	public class CompanyGrowerGroup_EventArgs : CR_EventArgs
	{
		public Guid CompanyGrowerGroupID = Guid.Empty;
		public Guid CompanyID = Guid.Empty;
		public string GrowerGroupName = "";
		public string FileSyncDirectoryName = "";
	} 
}
