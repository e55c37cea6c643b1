/*
 * Report settings for one farm and year, with a contact, a last-changed tick count and comments
 * that default to empty.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
	public class StewardshipManagementReportDto
	{
		public Guid FarmId { get; set; }
		public int Year { get; set; }
		public bool UseCropGroup { get; set; }
		public Guid ContactId { get; set; }
		public long DateLastChangedTicks { get; set; }
		public string Comments { get; set; } = string.Empty;
	}
}
