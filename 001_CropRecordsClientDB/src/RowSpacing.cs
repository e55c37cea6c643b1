/*
 * Finds the single row-spacing setting for a field, farm or crop planting, and syncs row-spacing
 * rows. The extension methods pass the parent's ID and a type string ("field", "farm" or
 * "cropplanting") to a query of non-deleted rows. If several rows match, one is kept and the
 * others are soft-deleted, so repeated calls settle on one row per parent. If none match, a new
 * unsaved RowSpacing pointing at the parent is returned. RowSpacing_Sync builds version-1 sync
 * objects the same way FarmSeedRateCalc_Sync does.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class RowSpacing_Manager
    {
        /// <summary>
        /// Never returns null: a parent with no stored spacing gets a new, unsaved RowSpacing that
        /// the caller can fill and save.
        /// </summary>
        public static RowSpacing GetRowSpacing(this Field field)
        {
            return GetSingleRowSpacing(field.DBInfo, field.FieldID, "field");
        }

        /// <summary>
        /// With no stored row, this returns whatever unit a new RowSpacing starts with.
        /// </summary>
        public static string GetRowSpacingUnit(this Field field)
        {
            return GetSingleRowSpacing(field.DBInfo, field.FieldID, "field").RowSpacingUnit;
        }

        public static RowSpacing GetRowSpacing(this Farm_Desktop farm)
        {
            return GetSingleRowSpacing(farm.DBInfo, farm.FarmID, "farm");
        }

        public static string GetRowSpacingUnit(this Farm_Desktop farm)
        {
            return GetSingleRowSpacing(farm.DBInfo, farm.FarmID, "farm").RowSpacingUnit;
        }

        public static RowSpacing GetRowSpacing(this CropPlanting cropPlanting)
        {
            return GetSingleRowSpacing(cropPlanting.DBInfo, cropPlanting.CropPlantingID, "cropplanting");
        }


        /// <summary>
        /// 0 matches gives a new object, 1 match is returned as is, and 2 or more matches go
        /// through PickARowSpacingAndDeleteTheRest. Calling this can therefore delete rows as a
        /// side effect.
        /// </summary>
        private static RowSpacing GetSingleRowSpacing(DBInfo dbinfo, Guid parentRowID, string parentRowType)
        {
            var rowSpacings = GetRowSpacings(dbinfo, parentRowID, parentRowType);
            if (rowSpacings.Count == 1)
            {
                return rowSpacings[0];
            }
            else if (rowSpacings.Count > 1)
            {
                return PickARowSpacingAndDeleteTheRest(rowSpacings);
            }

            return new RowSpacing(dbinfo) { ParentRowID = parentRowID, ParentRowType = parentRowType };
        }

        /// <summary>
        /// Prefers the first row with both a non-empty unit and a non-zero value, and falls back to
        /// the first row. Example: rows ("", 0), ("in", 30) and ("cm", 76) keep ("in", 30) and
        /// delete the other two.
        /// </summary>
        private static RowSpacing PickARowSpacingAndDeleteTheRest(List<RowSpacing> rowSpacings)
        {
            if (rowSpacings.Count > 0)
            {

                var firstRowWithAValue = rowSpacings.FirstOrDefault(t => t.RowSpacingUnit != "" && t.RowSpacingValue != 0);
                if (firstRowWithAValue != null)
                {
                    DeleteOtherRowSpacings(rowSpacings, firstRowWithAValue);
                    return firstRowWithAValue;
                }

                var firstRow = rowSpacings.FirstOrDefault();
                if (firstRow != null)
                {
                    DeleteOtherRowSpacings(rowSpacings, firstRow);
                    return firstRow;
                }
            }

            // Only reached for an empty list, which GetSingleRowSpacing never passes in.
            return null;
        }

        /// <summary>
        /// Rows are matched by RowSpacingID, so any row sharing the kept row's ID is left alone.
        /// Each deletion goes through RowSpacing.Delete.
        /// </summary>
        private static void DeleteOtherRowSpacings(List<RowSpacing> rowSpacingsList, RowSpacing rowSpacingToNotDelete)
        {
            foreach (var rowSpacing in rowSpacingsList.Where(t => t.RowSpacingID != rowSpacingToNotDelete.RowSpacingID))
            {
                rowSpacing.Delete();
            }
        }

        /// <summary>
        /// A query failure is logged and returns an empty list, so callers then get a new, unsaved
        /// RowSpacing instead of an exception.
        /// </summary>
        private static List<RowSpacing> GetRowSpacings(DBInfo dbinfo, Guid parentRowID, string parentRowType)
        {
            try
            {
                var list = new List<RowSpacing>();

                // Rows already soft-deleted are excluded, and the parent type must match, so IDs
                // under different parent types are never mixed.
                const string strcmd = "SELECT * FROM rowspacings WHERE ((parentrowid=@parentrowid) and (deleted=0)and (parentrowtype=@parentrowtype));";
                using (var cn = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
                {
                    cn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(strcmd, cn))
                    {
                        cmd.Parameters.AddWithValue("@parentrowid", parentRowID);
                        cmd.Parameters.AddWithValue("@parentrowtype", parentRowType);

                        using (DataTable dataTable = new DataTable())
                        {
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dataTable);

                                if (dataTable.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dataTable.Rows)
                                    {
                                        var rowSpacing = new CropRecordsClientDB.RowSpacing(dbinfo);
                                        rowSpacing.LoadFromDataRow(row);
                                        list.Add(rowSpacing);
                                    }
                                }
                            }
                        }
                    }
                    cn.Close();
                }

                return list;
            }
            catch (Exception ex)
            {
                Logger logger = LogManager.GetCurrentClassLogger();
                logger.Error(ex.ToString());

                return new List<RowSpacing>();
            }
        }

    }


    [Attribute_SyncObjectName_Revision("rowspacings")]
    public class RowSpacing_Sync : IObj_Sync
    {
        public RowSpacing_Sync()
        {
            ObjectName = "rowspacing";
            ObjectNamePlural = "rowspacings";
            LatestVersion = 1;
        }

        /// <summary>
        /// Loads by revision.RowID and sets the ID again so the sync object carries it even when no
        /// row was found.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var rowSpacing = new CropRecordsClientDB.RowSpacing(revision.DBInfo, revision.RowID);
            rowSpacing.RowSpacingID = revision.RowID;
            return ToSyncObject(rowSpacing, revision);
        }

        /// <summary>
        /// A deleted row, or a deletion revision, produces an object with only the ID set. Any
        /// exception during the build is swallowed, and the method returns null.
        /// </summary>
        public object ToSyncObject(RowSpacing rowSpacing, Revision revision)
        {
            object returnSyncObject = null;

            try
            {
                var syncObj = new CropRecordsPCL.Sync.Obj_RowSpacing_V1();
                syncObj.RowSpacingID = rowSpacing.RowSpacingID;

                //If the row is delete don't include these values
                if ((rowSpacing.Deleted == false) && (!revision.Deleted))
                {
                    syncObj.ParentRowID = rowSpacing.ParentRowID;
                    syncObj.ParentRowType = rowSpacing.ParentRowType;
                    syncObj.CropID = rowSpacing.CropID;
                    syncObj.RowSpacingValue = rowSpacing.RowSpacingValue;
                    syncObj.RowSpacingUnit = rowSpacing.RowSpacingUnit;
                }
                returnSyncObject = syncObj;
            }
            catch
            {
            }

            return returnSyncObject;
        }
    }
}
