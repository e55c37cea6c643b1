/*
 * Holds event arguments that carry a harvest operation type ID, a singleton manager that reorders
 * types, and the sync class that builds outgoing payloads. MoveUp and MoveDown read the list from
 * Common.HarvestOperationTypes, treat its order as the display order, swap SortOrder values with
 * the neighbour, and save both rows through Save, which records a revision for each. The sync
 * class loads the row named by a stored revision and sends only the ID for deleted rows.
 */
using System;
using System.Collections.Generic;

using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;

using JalmeDor.Core;
using NLog;

using System.Net.NetworkInformation;
using CropRecordsClientDB;



namespace CropRecordsClientDB
{
  public class HarvestOperationType_EventArgs : CR_EventArgs
  {
    public Guid HarvestOperationTypeID = Guid.Empty;
  }

  [SRDISingleton]
  public class HarvestOperationType_Manager
  {

    // *********MOVE UP/DOWN    SORT ORDER METHODS****************************
    public bool MoveUp(HarvestOperationType harvestOperationType)
    {
      // Stays false when the item is first in the list or its ID is not found.
      bool Success = false;

      List<HarvestOperationType> harvestOperationTypelist = Common.HarvestOperationTypes(harvestOperationType.DBInfo);
      HarvestOperationType prev = null;
      foreach (HarvestOperationType r in harvestOperationTypelist)
      {
        if (r.HarvestOperationTypeID == harvestOperationType.HarvestOperationTypeID)
        {
          if (prev == null)
          {
            break;
          }
        
          long tmpPrev = prev.SortOrder;
          long tmpCurrent = harvestOperationType.SortOrder;
          // Breaks a tie so the swap still changes the order: with both at 5, the item takes 5 and
          // prev takes 6.
          if (tmpPrev == tmpCurrent)
          {
            tmpCurrent++;
          }
          //switch the sort order
          harvestOperationType.SortOrder = tmpPrev;
          prev.SortOrder = tmpCurrent;
          // Two separate saves, each recording its own revision and change event.
          harvestOperationType.Save();
          prev.Save();
       
          Success = true;
          break;
        }
        prev = r;
      }
      return Success;
    }




    /// <summary>
    /// Returns false when the item is last in the list or not found.
    /// </summary>
    public bool MoveDown(HarvestOperationType harvestOperationType)
    {
      bool Success = false;

      List<HarvestOperationType> harvestOperationTypelist = Common.HarvestOperationTypes(harvestOperationType.DBInfo);

      bool foundCurrent = false;
      foreach (HarvestOperationType cs in harvestOperationTypelist)
      {
        if (foundCurrent == true)
        {
          long tmpNext = cs.SortOrder;
          long tmpCurrent = harvestOperationType.SortOrder;
          // Tie case: with both at 5, next becomes 6, so the neighbour takes 5 and the item takes
          // 6.
          if (tmpNext == tmpCurrent)
          {
            tmpNext++;
          }
          //switch the sort order
          cs.SortOrder = tmpCurrent;
          harvestOperationType.SortOrder = tmpNext;
          cs.Save();
          harvestOperationType.Save();

          Success = true;
          break;
        }

        // Checked after the swap block, so the swap runs on the element after the match rather
        // than on the match itself.
        if(cs.HarvestOperationTypeID == harvestOperationType.HarvestOperationTypeID)
        {
          foundCurrent = true;
        }
      }
      return Success;
    }

  }
  [Attribute_SyncObjectName_Revision("harvestoperationtypes")]
  public class HarvestOperationType_Sync : IObj_Sync
  {
    public HarvestOperationType_Sync()
    {
    
      ObjectName = "harvestoperationtype";
      ObjectNamePlural = "harvestoperationtypes";
      LatestVersion = 1;
      
      
    }



    /// <summary>
    /// Loads the row by RowID, then sets the ID again because a failed load clears it.
    /// </summary>
    protected override object GetSyncObject(Revision revision)
    {
        HarvestOperationType harvestoperationtype = new HarvestOperationType(revision.DBInfo, revision.RowID);
      harvestoperationtype.HarvestOperationTypeID = revision.RowID;
      return ToSyncObject(harvestoperationtype, revision);
    }

    public object ToSyncObject(HarvestOperationType harvestoperationtype, Revision revision)
		{
			object o2 = null;
			try
			{
        CropRecordsPCL.Sync.Obj_HarvestOperationType_V1 o = new CropRecordsPCL.Sync.Obj_HarvestOperationType_V1();
        o.HarvestOperationTypeID = harvestoperationtype.HarvestOperationTypeID;
				if (harvestoperationtype.Deleted == false && revision.Deleted == false)
				{
          o.Description = harvestoperationtype.Description;
          o.Obsolete = harvestoperationtype.Obsolete;
          // Sent as a string; the receiving factory parses it back with long.TryParse.
          o.SortOrder =  harvestoperationtype.SortOrder.ToString();
				}
        o2 = o;
			}
			catch
			{
			}
			return o2;
		}

  }

}
