/*
 * Adds MoveUp and MoveDown extension methods that reorder a severity within its disease by
 * swapping SortOrder values with a neighbour in the list returned by
 * CropDisease_Manager.CropDiseaseSeverities, then saving both rows with new revisions.
 */
using System.Data.SQLite;
using System.Data.Common;
using NLog;
using CropRecordsPCL.Models;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


namespace CropRecordsClientDB
{
    /// <summary>
    /// CropDiseaseSeverity_Manager definition.
    /// Helper functions for crop disease severities go here.
    /// </summary>
    #region Class CropDiseaseSeverity_Manager
    public static class CropDiseaseSeverity_Manager
    {

       public static bool MoveUp(this CropDiseaseSeverity CropDiseaseSeverity)
        {
            var result = false;
            // Builds a CropDisease from the severity's parent ID only to fetch its severities; the
            // neighbour is whatever item comes before this ID in that list.
            var severities = CropDisease_Manager.CropDiseaseSeverities(new CropDisease(CropDiseaseSeverity.DBInfo, CropDiseaseSeverity.CropDiseaseID));
            CropDiseaseSeverity previousSeverity = null;
            foreach (CropDiseaseSeverity ds in severities)
            {
                if (ds.CropDiseaseSeverityID == CropDiseaseSeverity.CropDiseaseSeverityID)
                {
                    // The first item has no predecessor, so nothing changes and false is returned.
                    if (previousSeverity == null)
                        break;

                    // Example: if the list comes back as A(10), B(20), C(30), MoveUp on C leaves B
                    // with 30 and C with 20.
                    var tempSortOrder = previousSeverity.SortOrder;
                    previousSeverity.SortOrder = CropDiseaseSeverity.SortOrder;
                    CropDiseaseSeverity.SortOrder = tempSortOrder;

                    // Both saves go through SaveObject(true); result becomes true once they have
                    // run, whatever they return.
                    previousSeverity.Save();
                    CropDiseaseSeverity.Save();
                    result = true;
                    break;
                }
                
                previousSeverity = ds;
            }
            return result;
        }

        public static bool MoveDown(this CropDiseaseSeverity CropDiseaseSeverity)
        {
            var result = false;
            var severities = CropDisease_Manager.CropDiseaseSeverities(new CropDisease(CropDiseaseSeverity.DBInfo, CropDiseaseSeverity.CropDiseaseID));
            bool done = false;
            foreach (CropDiseaseSeverity ds in severities)
            {
                if (ds.CropDiseaseSeverityID == CropDiseaseSeverity.CropDiseaseSeverityID)
                {
                    // Marks that the next item seen is the one to swap with; if this severity is
                    // last, the loop ends and false is returned.
                    done = true;
                }
                else
                {
                    if (done)
                    {
                        // Example: with A(10), B(20), C(30), MoveDown on A leaves A with 20 and B
                        // with 10.
                        var tempSortOrder = ds.SortOrder;
                        ds.SortOrder = CropDiseaseSeverity.SortOrder;
                        CropDiseaseSeverity.SortOrder = tempSortOrder;

                        ds.Save();
                        CropDiseaseSeverity.Save();
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

    }


    #endregion
}
