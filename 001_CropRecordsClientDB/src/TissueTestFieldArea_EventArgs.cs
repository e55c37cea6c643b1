/*
 * Carries the ID of a changed tissue-test field area as event data; the ID is Guid.Empty until it
 * is set.
 */
using System;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	public class TissueTestFieldArea_EventArgs: CR_EventArgs
	{
	
	public Guid TissueTestFieldAreaID = Guid.Empty;
	
	public TissueTestFieldArea_EventArgs()
	{
	
	}
	}
	
}
