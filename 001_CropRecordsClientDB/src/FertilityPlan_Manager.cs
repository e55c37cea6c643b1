/*
 * Extension methods on FertilityPlan that read and change the plan's blends, crop plantings and
 * blend associations in the local SQLite database. Every query here takes the lock on
 * typeof(DatabaseLocker), opens its own connection from the plan's DBInfo, and fills a DataTable
 * through SRSQLiteDataAdapter with the plan's TimingLogger. The list methods return model objects
 * in sortorder. The move methods swap the sortorder values of neighbours in those lists and save
 * both, and the add methods reuse existing rows before creating new ones.
 * FertilityPlanCropPlantingRows builds the grid rows from three queries: plantings with their
 * blend cells, this year's crops, and last year's crops. UserHasWriteAccess checks the caller's
 * farm contact role.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

namespace CropRecordsClientDB
{
    public static class FertilityPlan_Manager
    {
        /// <summary>
        /// Returns the plan's undeleted blends in sortorder, each loaded directly from its row.
        /// Returns an empty list when there are none. MoveBlendUp, MoveBlendDown and
        /// FertilityPlanCropPlantingRows all rely on this ordering.
        /// </summary>
        public static List<FertilityPlanBlend> FertilityPlanBlends(this FertilityPlan fertilityPlan)
        {
            List<FertilityPlanBlend> RetVal = new List<FertilityPlanBlend>();
            var SQLString = "SELECT * FROM fertilityplanblends WHERE ((fertilityplanid=@fertilityplanid) and (deleted=0)) order by sortorder";
            // Locking on the type object serialises every query in this class that uses the same
            // lock, within the process. The lock is released once the DataTable has been read.
            lock (typeof(DatabaseLocker))
            {
                using (var SQLCon = new System.Data.SQLite.SQLiteConnection(fertilityPlan.DBInfo.ConnectionString))
                {
                    SQLCon.Open();
                    using (var SQLCmd = new System.Data.SQLite.SQLiteCommand(SQLString, SQLCon))
                    {
                        SQLCmd.Parameters.AddWithValue("@fertilityplanid", fertilityPlan.FertilityPlanID);

                        using (var dblContacts = new DataTable())
                        {
                            using (var dbAdapter = new SRSQLiteDataAdapter(SQLCmd, fertilityPlan.TimingLogger))
                            {
                                dbAdapter.Fill(dblContacts);
                                // With no rows the list stays empty; a null is never returned.
                                if (dblContacts != null && dblContacts.Rows != null && dblContacts.Rows.Count > 0)
                                {
                                    foreach (DataRow drContact in dblContacts.Rows)
                                    {
                                        var item = new FertilityPlanBlend(fertilityPlan.DBInfo);
                                        item.LoadFromDataRow(drContact);
                                        RetVal.Add(item);
                                    }
                                }
                            }
                        }
                    }
                    // Closes explicitly before the using block disposes the connection; the order
                    // has no effect on the result.
                    SQLCon.Close();
                }
            }
            return RetVal;
        }
        /// <summary>
        /// Only ids are read under the lock, and each object is constructed afterwards. The joins
        /// keep only undeleted plantings whose field is active and undeleted for the plan's farm,
        /// so a planting on a field that is deactivated for this farm drops out. It then also drops
        /// out of RemoveCropPlanting, the move methods, AddBlendToFertilityPlanForField and
        /// SortReportByFieldName, which all work from this list.
        /// </summary>
        public static List<FertilityPlanCropPlanting> FertilityPlanCropPlantings(this FertilityPlan fertilityPlan)
        {
            List<FertilityPlanCropPlanting> RetVal = new List<FertilityPlanCropPlanting>();
            List<Guid> FertilityPlanCropPlantingIDs = new List<Guid>();
            var SQLString = "SELECT fertilityplancropplantings.fertilityplancropplantingid FROM fertilityplancropplantings INNER JOIN cropplantings on cropplantings.cropplantingid=fertilityplancropplantings.cropplantingid and cropplantings.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=cropplantings.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 INNER JOIN fields on farmfieldsettings.fieldid = fields.fieldid and fields.deleted=0 WHERE ((fertilityplanid=@fertilityplanid) and (fertilityplancropplantings.deleted=0)) order by fertilityplancropplantings.sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var SQLCon = new System.Data.SQLite.SQLiteConnection(fertilityPlan.DBInfo.ConnectionString))
                {
                    SQLCon.Open();
                    using (var SQLCmd = new System.Data.SQLite.SQLiteCommand(SQLString, SQLCon))
                    {
                        SQLCmd.Parameters.AddWithValue("@fertilityplanid", fertilityPlan.FertilityPlanID);
                        SQLCmd.Parameters.AddWithValue("@farmid", fertilityPlan.FarmID);

                        using (var dblContacts = new DataTable())
                        {
                            using (var dbAdapter = new SRSQLiteDataAdapter(SQLCmd, fertilityPlan.TimingLogger))
                            {
                                dbAdapter.Fill(dblContacts);
                                if (dblContacts != null && dblContacts.Rows != null && dblContacts.Rows.Count > 0)
                                {
                                    foreach (DataRow drContact in dblContacts.Rows)
                                    {
                                        // The id is rebuilt from the column's string form, so this
                                        // works whether the column comes back as a Guid or as
                                        // text.
                                        Guid FertilityPlanCropPlantingID = new Guid(drContact["fertilityplancropplantingid"].ToString());
                                        FertilityPlanCropPlantingIDs.Add(FertilityPlanCropPlantingID);
                                    }
                                }
                            }
                        }
                    }
                    SQLCon.Close();
                }
            }
            // Each constructor loads its record by id outside the lock, in the sortorder collected
            // above.
            foreach (var FertilityPlanCropPlantingID in FertilityPlanCropPlantingIDs)
            {
                RetVal.Add(new FertilityPlanCropPlanting(fertilityPlan.DBInfo, FertilityPlanCropPlantingID));
            }
            return RetVal;
        }
        /// <summary>
        /// Returns the plan's link to one crop planting on an active farm field, or null when there
        /// is none. When several links exist, the one with the lowest sortorder wins.
        /// </summary>
        public static FertilityPlanCropPlanting FertilityPlanCropPlanting(this FertilityPlan fertilityPlan, ICropPlanting cropPlanting)
        {
            FertilityPlanCropPlanting RetVal = null;
            var SQLString = "SELECT fertilityplancropplantings.fertilityplancropplantingid FROM fertilityplancropplantings INNER JOIN cropplantings on cropplantings.cropplantingid=fertilityplancropplantings.cropplantingid and cropplantings.deleted=0 INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=cropplantings.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 WHERE ((fertilityplanid=@fertilityplanid) and (fertilityplancropplantings.deleted=0) and (cropplantings.cropplantingid=@cropplantingid)) order by fertilityplancropplantings.sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var SQLCon = new System.Data.SQLite.SQLiteConnection(fertilityPlan.DBInfo.ConnectionString))
                {
                    SQLCon.Open();
                    using (var SQLCmd = new System.Data.SQLite.SQLiteCommand(SQLString, SQLCon))
                    {
                        SQLCmd.Parameters.AddWithValue("@fertilityplanid", fertilityPlan.FertilityPlanID);
                        SQLCmd.Parameters.AddWithValue("@farmid", fertilityPlan.FarmID);
                        SQLCmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);

                        using (var dblItems = new DataTable())
                        {
                            using (var dbAdapter = new SRSQLiteDataAdapter(SQLCmd, fertilityPlan.TimingLogger))
                            {
                                dbAdapter.Fill(dblItems);
                                if (dblItems != null && dblItems.Rows != null && dblItems.Rows.Count > 0)
                                {
                                    // Only the first row is used; any further links for the same
                                    // planting are ignored.
                                    DataRow drContact = dblItems.Rows[0];
                                    Guid FertilityPlanCropPlantingID = new Guid(drContact["fertilityplancropplantingid"].ToString());
                                    RetVal = new FertilityPlanCropPlanting(fertilityPlan.DBInfo, FertilityPlanCropPlantingID);
                                }
                            }
                        }
                    }
                    SQLCon.Close();
                }
            }
            return RetVal;
        }
        /// <summary>
        /// Builds one grid row per crop planting. The column list comes from the plan's blends in
        /// sortorder, and its positions become the BlendStructs indexes in every row. Crop and
        /// LastCrop are filled by two later queries that append into the same list.
        /// </summary>
        public static List<FertilityPlanCropPlantingRow> FertilityPlanCropPlantingRows(this FertilityPlan fertilityPlan)
        {
            List<FertilityPlanBlendID_FertilizerID_ApplicationPeriod> BlendIDsAndFertilizerIDs = new List<FertilityPlanBlendID_FertilizerID_ApplicationPeriod>();
            foreach (var blend in fertilityPlan.FertilityPlanBlends())
            {
                BlendIDsAndFertilizerIDs.Add(new FertilityPlanBlendID_FertilizerID_ApplicationPeriod(blend));
            }
            List<FertilityPlanCropPlantingRow> RetVal = new List<FertilityPlanCropPlantingRow>();
            // The LEFT OUTER JOIN to associations gives one result row per undeleted association,
            // plus a single row with null association columns for a planting that has none. Blend
            // ids come from the blends table, so an association whose blend is deleted arrives
            // with a null blendid.
            var SQLString = "SELECT fertilityplancropplantings.fertilityplancropplantingid, fertilityplancropplantings.cropplantingid,cropplantings.acres,cropplantings.plantingdescription,fields.fieldname,fields.acresunit, blends.blendid,fertilityplancropplantingblends.fertilizerid, fertilityplancropplantingblends.applicationperiod, blends.description, fertilityplancropplantingblends.Rate, fertilityplancropplantingblends.RateUnit,fertilityplancropplantingblends.fertilityplancropplantingblendid, fertilityplancropplantings.sortorder " +
                " FROM fertilityplancropplantings INNER JOIN cropplantings on fertilityplancropplantings.cropplantingid = cropplantings.cropplantingid INNER JOIN fields on cropplantings.fieldid = fields.fieldid INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 LEFT OUTER JOIN fertilityplancropplantingblends on fertilityplancropplantingblends.fertilityplancropplantingid = fertilityplancropplantings.fertilityplancropplantingid and (fertilityplancropplantingblends.deleted=0) LEFT OUTER JOIN blends on fertilityplancropplantingblends.blendid = blends.BlendID and blends.deleted=0" +
                " WHERE (fertilityplancropplantings.fertilityplanid=@fertilityplanid) and (fertilityplancropplantings.deleted=0) and (cropplantings.deleted=0) and (fields.deleted=0) ORDER BY fertilityplancropplantings.sortorder ";

            var dbinfo = fertilityPlan.DBInfo;
            lock (typeof(DatabaseLocker))
            {
                using (var SQLCon = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
                {
                    SQLCon.Open();
                    using (var SQLCmd = new System.Data.SQLite.SQLiteCommand(SQLString, SQLCon))
                    {
                        SQLCmd.Parameters.AddWithValue("@fertilityplanid", fertilityPlan.FertilityPlanID);
                        SQLCmd.Parameters.AddWithValue("@farmid", fertilityPlan.FarmID);

                        using (var dblItems = new DataTable())
                        {
                            using (var dbAdapter = new SRSQLiteDataAdapter(SQLCmd, fertilityPlan.TimingLogger))
                            {
                                dbAdapter.Fill(dblItems);
                                if (dblItems != null && dblItems.Rows != null && dblItems.Rows.Count > 0)
                                {
                                    // Seeded with a fresh random Guid so the first result row
                                    // never equals it and always starts a new grid row. The
                                    // variable actually holds the previous row's CropPlantingID
                                    // (it is set that way at the end of the loop), and the
                                    // comparison below uses the same id.
                                    Guid PreviousFertilityPlanCropPlantingID = System.Guid.NewGuid();
                                    FertilityPlanCropPlantingRow fertilityPlanCropPlantingRow = null;
                                    foreach (DataRow drCropPlanting in dblItems.Rows)
                                    {
                                        // These columns come from inner-joined tables, so they are
                                        // cast without a DBNull check. The acres cast expects the
                                        // stored value to be a double.
                                        Guid FertilityPlanCropPlantingID = (Guid)drCropPlanting["fertilityplancropplantingid"];
                                        Guid CropPlantingID = (Guid)drCropPlanting["cropplantingid"];
                                        double Acres = (double)drCropPlanting["acres"];
                                        string AcresUnit = drCropPlanting["acresunit"].ToString();
                                        string PlantingDescription = drCropPlanting["plantingdescription"].ToString();
                                        string FieldName = drCropPlanting["fieldname"].ToString();

                                        Guid BlendID = Guid.Empty;
                                        if (drCropPlanting["blendid"] != DBNull.Value)
                                        {
                                            // There is blending information
                                            BlendID = (Guid)drCropPlanting["blendid"];
                                        }
                                        Guid FertilizerID = Guid.Empty;
                                        if (drCropPlanting["fertilizerid"] != DBNull.Value)
                                        {
                                            // There is fertilizer information
                                            FertilizerID = (Guid)drCropPlanting["fertilizerid"];
                                        }
                                        // A null period becomes "" because DBNull.Value.ToString()
                                        // returns an empty string. The fertilizer match below
                                        // compares against that "".
                                        string ApplicationPeriod = drCropPlanting["applicationperiod"].ToString();
                                        // The float literal is widened to double. The rate stays 0
                                        // when the row has no association.
                                        double Rate = 0.0f;
                                        if (drCropPlanting["rate"] != DBNull.Value)
                                        {
                                            Rate = (double)drCropPlanting["rate"];
                                        }
                                        string RateUnit = drCropPlanting["rateunit"].ToString();

                                        long SortOrder = (long)drCropPlanting["sortorder"];
                                        Guid FertilityPlanCropPlantingBlendID = Guid.Empty;
                                        if (drCropPlanting["fertilityplancropplantingblendid"] != DBNull.Value)
                                        {
                                            FertilityPlanCropPlantingBlendID = (Guid)drCropPlanting["fertilityplancropplantingblendid"];
                                        }

                                        // First, see if we need to add the Crop Planting Row
                                        if (PreviousFertilityPlanCropPlantingID != CropPlantingID)
                                        {
                                            // A new grid row starts each time the crop planting id
                                            // changes between consecutive result rows. The
                                            // initializer overwrites the constructor's blank
                                            // planting fields, while Crop and LastCrop stay "" for
                                            // the later queries. RateUnit is read above but is not
                                            // stored in the row.
                                            fertilityPlanCropPlantingRow = new FertilityPlanCropPlantingRow(dbinfo, BlendIDsAndFertilizerIDs, FertilityPlanCropPlantingID) { CropPlantingID = CropPlantingID, FertilityPlanCropPlantingID = FertilityPlanCropPlantingID, CropYear = fertilityPlan.CropYear, PlantingDescription = PlantingDescription, LastCropYear = fertilityPlan.CropYear - 1, Acres = Acres, AcresUnit = AcresUnit, FieldName = FieldName, SortOrder = SortOrder};
                                            RetVal.Add(fertilityPlanCropPlantingRow);

                                        }

                                        // Second, if there is a Blend defined, fill in its column
                                        if (BlendID != Guid.Empty)
                                        {
                                            // A blend cell is matched on BlendID alone and has its
                                            // FertilizerID forced to empty. Rows whose blend is
                                            // deleted have an empty BlendID here, so their cell
                                            // stays at its defaults.
                                            var idx = BlendIDsAndFertilizerIDs.FirstOrDefault(t => t.BlendID == BlendID);
                                            if (idx != null)
                                            {
                                                var idx2 = BlendIDsAndFertilizerIDs.IndexOf(idx);
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].Rate = Rate;
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].FertilityPlanCropPlantingBlendID = FertilityPlanCropPlantingBlendID;
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].FertilityPlanCropPlantingID = FertilityPlanCropPlantingID;
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].BlendID = BlendID;
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].FertilizerID = Guid.Empty;
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].ApplicationPeriod = ApplicationPeriod;
                                            }
                                        }
                                        if (FertilizerID != Guid.Empty)
                                        {
                                            // A fertilizer cell needs both FertilizerID and
                                            // ApplicationPeriod to match a column. For example, a
                                            // row for fertilizer F in "Fall" fills only the
                                            // F/"Fall" column, not the F/"Spring" one. The cell's
                                            // BlendID is forced to empty.
                                            var idx = BlendIDsAndFertilizerIDs.FirstOrDefault(t => t.FertilizerID == FertilizerID && t.ApplicationPeriod == ApplicationPeriod);
                                            if (idx != null)
                                            {
                                                var idx2 = BlendIDsAndFertilizerIDs.IndexOf(idx);
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].Rate = Rate;
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].FertilityPlanCropPlantingBlendID = FertilityPlanCropPlantingBlendID;
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].FertilityPlanCropPlantingID = FertilityPlanCropPlantingID;
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].BlendID = Guid.Empty;
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].FertilizerID = FertilizerID;
                                                fertilityPlanCropPlantingRow.BlendStructs[idx2].ApplicationPeriod = ApplicationPeriod;
                                            }
                                        }
                                        // Remembers this row's crop planting so that the next
                                        // result row, if it belongs to the same planting, adds its
                                        // cells to the same grid row.
                                        PreviousFertilityPlanCropPlantingID = CropPlantingID;
                                    }
                                }
                            }
                        }
                    }
                    SQLCon.Close();
                }
            }
            // Now...let's add in the crop details
            SQLString = "SELECT fertilityplancropplantings.cropplantingid, cropplantingvarieties.cropvarietyid, cropvarieties.cropvariety, cropplantingvarieties.cropvarietyname, crops.crop " +
                " FROM fertilityplancropplantings INNER JOIN cropplantings on fertilityplancropplantings.cropplantingid = cropplantings.cropplantingid INNER JOIN fields on cropplantings.fieldid = fields.fieldid INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 INNER JOIN cropplantingvarieties on cropplantings.cropplantingid = cropplantingvarieties.cropplantingid LEFT JOIN cropvarieties on cropplantingvarieties.cropvarietyid = cropvarieties.cropvarietyid LEFT JOIN crops on cropvarieties.cropid = crops.cropid and (crops.deleted=0) and (cropvarieties.deleted=0) " +
                " WHERE (fertilityplancropplantings.fertilityplanid=@fertilityplanid) and (fertilityplancropplantings.deleted=0) and (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantingvarieties.deleted=0)  " +
                " GROUP BY fertilityplancropplantings.cropplantingid, cropplantingvarieties.cropvarietyid, cropvarieties.cropvariety,cropplantingvarieties.cropvarietyname, crops.crop ORDER BY fertilityplancropplantings.cropplantingid, crops.crop, cropvarieties.cropvariety ";
            // The second query lists each distinct variety of each planting on an active,
            // undeleted farm field, ordered by planting, crop and then variety. The loop appends
            // each name to that planting's Crop text, separated by commas.
            lock (typeof(DatabaseLocker))
            {
                using (var SQLCon = new System.Data.SQLite.SQLiteConnection(fertilityPlan.DBInfo.ConnectionString))
                {
                    SQLCon.Open();
                    using (var SQLCmd = new System.Data.SQLite.SQLiteCommand(SQLString, SQLCon))
                    {
                        SQLCmd.Parameters.AddWithValue("@fertilityplanid", fertilityPlan.FertilityPlanID);
                        SQLCmd.Parameters.AddWithValue("@farmid", fertilityPlan.FarmID);
                        using (var dblItems = new DataTable())
                        {
                            using (var dbAdapter = new SRSQLiteDataAdapter(SQLCmd, fertilityPlan.TimingLogger))
                            {
                                dbAdapter.Fill(dblItems);
                                if (dblItems != null && dblItems.Rows != null && dblItems.Rows.Count > 0)
                                {
                                    foreach (DataRow drCropPlanting in dblItems.Rows)
                                    {
                                        Guid CropPlantingID = (Guid)drCropPlanting["cropplantingid"];
                                        Guid CropVarietyID = (Guid)drCropPlanting["cropvarietyid"];
                                        var CropVarietyName = drCropPlanting["cropvarietyname"].ToString();
                                        string CropName = "";
                                        // An empty variety id means the free-text variety name is
                                        // used as is. Otherwise the name is the crop followed by
                                        // the variety in parentheses; for example, crop "Corn"
                                        // with variety "X1" gives "Corn(X1)", and an empty variety
                                        // gives just "Corn".
                                        if (CropVarietyID == Guid.Empty)
                                        {
                                            CropName = CropVarietyName;
                                        }
                                        else
                                        {
                                            var Crop = drCropPlanting["crop"].ToString();
                                            var CropVariety = drCropPlanting["cropvariety"].ToString();
                                            CropName = Crop;
                                            CropName += CropVariety == "" ? "" : "(" + CropVariety + ")";
                                        }
                                        // Every grid row with this crop planting id is updated;
                                        // ToList takes a snapshot before the rows are changed.
                                        foreach (var cropplanting in RetVal.Where(cp => cp.CropPlantingID == CropPlantingID).ToList())
                                        {
                                            // The first name is assigned directly and later names
                                            // are appended after a comma; for example, "Corn(X1)"
                                            // followed by "Beans" gives "Corn(X1),Beans".
                                            if(cropplanting.Crop == "")
                                            {
                                                cropplanting.Crop = CropName;
                                            }
                                            else
                                            {
                                                cropplanting.Crop = cropplanting.Crop + "," + CropName;
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                    SQLCon.Close();
                }
            }
            // Now...let's add in the last year's crop details
            var LastCropYear = fertilityPlan.CropYear - 1;
            // The third query reaches the previous year's plantings through the field:
            // cropplantings1 is the plan's own planting, and cropplantings is any planting on the
            // same field in @cropyear. LastCrop therefore lists every crop grown on the field the
            // year before, whichever planting it belonged to.
            SQLString = "SELECT fertilityplancropplantings.cropplantingid, cropplantingvarieties.cropvarietyid, cropvarieties.cropvariety, cropplantingvarieties.cropvarietyname, crops.crop " +
                " FROM fertilityplancropplantings INNER JOIN cropplantings cropplantings1 on fertilityplancropplantings.cropplantingid = cropplantings1.cropplantingid INNER JOIN fields on cropplantings1.fieldid = fields.fieldid INNER JOIN farmfieldsettings on farmfieldsettings.fieldid=fields.fieldid and farmfieldsettings.farmid=@farmid and farmfieldsettings.deleted=0 and farmfieldsettings.active=1 INNER JOIN cropplantings on fields.fieldid = cropplantings.fieldid and cropplantings.cropyear=@cropyear INNER JOIN cropplantingvarieties on cropplantings.cropplantingid = cropplantingvarieties.cropplantingid LEFT JOIN cropvarieties on cropplantingvarieties.cropvarietyid = cropvarieties.cropvarietyid and (cropvarieties.deleted=0)" +
                "LEFT JOIN crops on cropvarieties.cropid = crops.cropid and (crops.deleted=0) " +
                " WHERE (fertilityplancropplantings.fertilityplanid=@fertilityplanid) and (fertilityplancropplantings.deleted=0) and (cropplantings1.deleted=0) and (cropplantings.deleted=0) and (fields.deleted=0) and (cropplantingvarieties.deleted=0) " +
                " GROUP BY fertilityplancropplantings.cropplantingid, cropplantingvarieties.cropvarietyid, cropvarieties.cropvariety,cropplantingvarieties.cropvarietyname, crops.crop ORDER BY fertilityplancropplantings.cropplantingid, crops.crop, cropvarieties.cropvariety ";
            lock (typeof(DatabaseLocker))
            {
                using (var SQLCon = new System.Data.SQLite.SQLiteConnection(fertilityPlan.DBInfo.ConnectionString))
                {
                    SQLCon.Open();
                    using (var SQLCmd = new System.Data.SQLite.SQLiteCommand(SQLString, SQLCon))
                    {
                        SQLCmd.Parameters.AddWithValue("@fertilityplanid", fertilityPlan.FertilityPlanID);
                        // Bound to the plan's year minus one, computed just above.
                        SQLCmd.Parameters.AddWithValue("@cropyear", LastCropYear);
                        SQLCmd.Parameters.AddWithValue("@farmid", fertilityPlan.FarmID);
                        using (var dblItems = new DataTable())
                        {
                            using (var dbAdapter = new SRSQLiteDataAdapter(SQLCmd, fertilityPlan.TimingLogger))
                            {
                                dbAdapter.Fill(dblItems);
                                if (dblItems != null && dblItems.Rows != null && dblItems.Rows.Count > 0)
                                {
                                    foreach (DataRow drCropPlanting in dblItems.Rows)
                                    {
                                        Guid CropPlantingID = (Guid)drCropPlanting["cropplantingid"];
                                        Guid CropVarietyID = (Guid)drCropPlanting["cropvarietyid"];
                                        var CropVarietyName = drCropPlanting["cropvarietyname"].ToString();
                                        string CropName = "";
                                        if (CropVarietyID == Guid.Empty)
                                        {
                                            CropName = CropVarietyName;
                                        }
                                        else
                                        {
                                            var Crop = drCropPlanting["crop"].ToString();
                                            var CropVariety = drCropPlanting["cropvariety"].ToString();
                                            CropName = Crop;
                                            CropName += CropVariety == "" ? "" : "(" + CropVariety + ")";
                                        }
                                        // Builds the text the same way as Crop, but fills
                                        // LastCrop; a field with nothing planted the year before
                                        // leaves it "".
                                        foreach (var cropplanting in RetVal.Where(cp => cp.CropPlantingID == CropPlantingID).ToList())
                                        {
                                            if (cropplanting.LastCrop == "")
                                            {
                                                cropplanting.LastCrop = CropName;
                                            }
                                            else
                                            {
                                                cropplanting.LastCrop = cropplanting.LastCrop + "," + CropName;
                                            }

                                        }
                                    }

                                }
                            }
                        }
                    }
                    SQLCon.Close();
                }
            }
            // The rows follow the plantings' sortorder from the first query; the two crop queries
            // only add text to them.
            return RetVal;
        }

        /// <summary>
        /// Deletes the first link in the plan's filtered planting list that points at the given
        /// crop planting, and returns true. Returns false when no such link is listed; any further
        /// links for the same planting are left in place.
        /// </summary>
        public static bool RemoveCropPlanting(this FertilityPlan fertilityPlan, Guid cropPlantingID)
        {
            var RetVal = false;
            // First...we pull the fertilityPlanCropPlanting
            var fpcps = fertilityPlan.FertilityPlanCropPlantings();
            foreach (FertilityPlanCropPlanting fpcp in fpcps)
            {
                if (fpcp.CropPlantingID == cropPlantingID)
                {
                    fpcp.Delete();
                    RetVal = true;
                    break;
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Deleted links are included on purpose, so that re-adding a planting revives an old link
        /// instead of creating a second one. There are three cases: exactly one link (undeleted if
        /// needed), several links, or none (a new link is created and saved).
        /// </summary>
        public static FertilityPlanCropPlanting AddCropPlanting(this FertilityPlan fertilityPlan, Guid cropPlantingID)
        {
            // First...we pull the fertilityPlanCropPlanting
            var fpPlantings = fertilityPlan.AllFertilityPlanCropPlantingsForCropPlantingIncludingDeletedOnes(cropPlantingID);
            // With a single link, it is undeleted and saved only when it was deleted; otherwise it
            // is returned unchanged without a save.
            if (fpPlantings.Count == 1)
            {
                var RetVal = fpPlantings[0];
                if (RetVal.Deleted)
                {
                    RetVal.Deleted = false;
                    RetVal.Save();
                }
                return RetVal;
            }
            else if (fpPlantings.Count > 0)
            {
                // multiple of these...prefer one that is not deleted
                var undeleted = fpPlantings.Where(t => t.Deleted == false).ToList();
                if (undeleted.Count > 0)
                {
                    return undeleted.LastOrDefault();
                }
                else
                {
                    // All the links are deleted, so one is chosen and revived. The check below is
                    // always true here and always saves.
                    var RetVal = PickAFertilityPlanCropPlantingToUnDelete(fpPlantings);
                    if (RetVal.Deleted)
                    {
                        RetVal.Deleted = false;
                        RetVal.Save();
                    }
                    return RetVal;
                }
            }
            else
            {
                // A new link gets only the plan and crop planting ids; its sortorder is whatever
                // the FertilityPlanCropPlanting constructor sets.
                var RetVal = new FertilityPlanCropPlanting(fertilityPlan.DBInfo) {FertilityPlanID = fertilityPlan.FertilityPlanID, CropPlantingID = cropPlantingID};
                RetVal.Save();
                return RetVal;
            }

        }

        /// <summary>
        /// Picks the last link in sortorder; it returns null only for an empty list, which
        /// AddCropPlanting never passes.
        /// </summary>
        private static FertilityPlanCropPlanting PickAFertilityPlanCropPlantingToUnDelete(List<FertilityPlanCropPlanting> fertilityPlanCropPlantings)
        {
            return fertilityPlanCropPlantings.LastOrDefault();
        }

        /// <summary>
        /// Unlike FertilityPlanCropPlantings, this method applies no deleted, farm or field filter,
        /// so it sees every link between the plan and the crop planting, in sortorder.
        /// </summary>
        private static List<FertilityPlanCropPlanting> AllFertilityPlanCropPlantingsForCropPlantingIncludingDeletedOnes(this FertilityPlan fertilityPlan, Guid cropPlantingID)
        {
            List<FertilityPlanCropPlanting> RetVal = new List<FertilityPlanCropPlanting>();
            List<Guid> FertilityPlanCropPlantingIDs = new List<Guid>();
            var SQLString = "SELECT fertilityplancropplantings.fertilityplancropplantingid FROM fertilityplancropplantings WHERE fertilityplanid=@fertilityplanid and cropplantingid=@cropplantingid order by fertilityplancropplantings.sortorder";
            lock (typeof(DatabaseLocker))
            {
                using (var SQLCon = new System.Data.SQLite.SQLiteConnection(fertilityPlan.DBInfo.ConnectionString))
                {
                    SQLCon.Open();
                    using (var SQLCmd = new System.Data.SQLite.SQLiteCommand(SQLString, SQLCon))
                    {
                        SQLCmd.Parameters.AddWithValue("@fertilityplanid", fertilityPlan.FertilityPlanID);
                        SQLCmd.Parameters.AddWithValue("@farmid", fertilityPlan.FarmID);
                        SQLCmd.Parameters.AddWithValue("@cropplantingid", cropPlantingID);

                        using (var dblContacts = new DataTable())
                        {
                            using (var dbAdapter = new SRSQLiteDataAdapter(SQLCmd, fertilityPlan.TimingLogger))
                            {
                                dbAdapter.Fill(dblContacts);
                                if (dblContacts != null && dblContacts.Rows != null && dblContacts.Rows.Count > 0)
                                {
                                    foreach (DataRow drContact in dblContacts.Rows)
                                    {
                                        Guid FertilityPlanCropPlantingID = new Guid(drContact["fertilityplancropplantingid"].ToString());
                                        FertilityPlanCropPlantingIDs.Add(FertilityPlanCropPlantingID);
                                    }
                                }
                            }
                        }
                    }
                    SQLCon.Close();
                }
            }
            foreach (var FertilityPlanCropPlantingID in FertilityPlanCropPlantingIDs)
            {
                RetVal.Add(new FertilityPlanCropPlanting(fertilityPlan.DBInfo, FertilityPlanCropPlantingID));
            }
            return RetVal;
        }

        /// <summary>
        /// Swaps the sortorder of the matching planting with the one just before it in the filtered
        /// list, then saves both. For example, with sort orders 10, 20 and 30, moving the third one
        /// up gives it 20 and gives the second 30. A planting already first is left as it is.
        /// </summary>
        public static void MoveCropPlantingUp(this FertilityPlan fertilityPlan, Guid CropPlantingID)
        {
            // First...we pull the fertilityPlanCropPlanting
            var fpcps = fertilityPlan.FertilityPlanCropPlantings();
            int PrevItem = 0;
            FertilityPlanCropPlanting prevCropPlanting = null;
            foreach (FertilityPlanCropPlanting fpcp in fpcps)
            {
                if (fpcp.CropPlantingID == CropPlantingID)
                {
                    // PrevItem counts the entries already visited, so 0 means the match is the
                    // first entry and there is nothing above it to swap with.
                    if (PrevItem > 0)
                    {
                        if (prevCropPlanting != null)
                        {
                            // Switch the sort order here...
                            long prevSortOrder = prevCropPlanting.SortOrder;
                            prevCropPlanting.SortOrder = fpcp.SortOrder;
                            fpcp.SortOrder = prevSortOrder;
                            fpcp.Save();
                            prevCropPlanting.Save();
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    prevCropPlanting = fpcp;
                }
                PrevItem++;
            }
        }

        /// <summary>
        /// Swaps with the next entry in the filtered list and saves both; the last entry is left as
        /// it is. The loop stops at the first match either way.
        /// </summary>
        public static void MoveCropPlantingDown(this FertilityPlan fertilityPlan, Guid CropPlantingID)
        {
            // First...we pull the fertilityPlanCropPlanting
            int ItmNum = 0;
            var fpcps = fertilityPlan.FertilityPlanCropPlantings();
            foreach (FertilityPlanCropPlanting fpcp in fpcps)
            {
                if (fpcp.CropPlantingID == CropPlantingID)
                {
                    if (ItmNum < (fpcps.Count - 1))
                    {
                        // Indexing into fpcps relies on ItmNum tracking the loop position, which
                        // holds because ItmNum increments once per visited entry.
                        var nextfpcp = fpcps[ItmNum + 1];
                        // Switch the sort order here...
                        long nextSortOrder = nextfpcp.SortOrder;
                        nextfpcp.SortOrder = fpcp.SortOrder;
                        fpcp.SortOrder = nextSortOrder;
                        fpcp.Save();
                        nextfpcp.Save();
                    }
                    break;
                }
                ItmNum++;
            }
        }

        /// <summary>
        /// Same swap as MoveCropPlantingUp, applied to plan blends in the order given by
        /// FertilityPlanBlends. The first blend cannot move up.
        /// </summary>
        public static void MoveBlendUp(this FertilityPlan fertilityPlan, Guid fertilityPlanBlendID)
        {
            int PrevItem = 0;
            FertilityPlanBlend prevBlend = null;
            foreach (FertilityPlanBlend fpb in fertilityPlan.FertilityPlanBlends())
            {
                if (fpb.FertilityPlanBlendID == fertilityPlanBlendID)
                {
                    if (PrevItem > 0)
                    {
                        if (prevBlend != null)
                        {
                            // Switch the sort order here...
                            long prevSortOrder = prevBlend.SortOrder;
                            prevBlend.SortOrder = fpb.SortOrder;
                            fpb.SortOrder = prevSortOrder;
                            fpb.Save();
                            prevBlend.Save();
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    prevBlend = fpb;
                }
                PrevItem++;
            }
        }

        /// <summary>
        /// Same swap as MoveCropPlantingDown, applied to plan blends. The list is kept in a
        /// variable so that its Count and the next entry can be read.
        /// </summary>
        public static void MoveBlendDown(this FertilityPlan fertilityPlan, Guid fertilityPlanBlendID)
        {
            int ItmNum = 0;
            var fertilityPlanBlends = fertilityPlan.FertilityPlanBlends();
            foreach (FertilityPlanBlend fpb in fertilityPlanBlends)
            {
                if (fpb.FertilityPlanBlendID == fertilityPlanBlendID)
                {
                    if (ItmNum < (fertilityPlanBlends.Count - 1))
                    {
                        var nextfpcp = fertilityPlanBlends[ItmNum + 1];
                        // Switch the sort order here...
                        long nextSortOrder = nextfpcp.SortOrder;
                        nextfpcp.SortOrder = fpb.SortOrder;
                        fpb.SortOrder = nextSortOrder;
                        fpb.Save();
                        nextfpcp.Save();
                    }
                    break;
                }
                ItmNum++;
            }
        }

        /// <summary>
        /// Returns the existing undeleted association between this blend and this crop planting in
        /// the plan. If there is none, it creates and saves one for each listed link to the
        /// planting and returns the last one created. It returns null when the planting is not in
        /// the plan's filtered list.
        /// </summary>
        public static FertilityPlanCropPlantingBlend AddBlendToFertilityPlanForField(this FertilityPlan fertilityPlan, Guid BlendID, Guid CropPlantingID)
        {
            FertilityPlanCropPlantingBlend RetVal = null;
            var SQLString = "SELECT fertilityplancropplantingblends.* FROM fertilityplancropplantingblends INNER JOIN fertilityplancropplantings on fertilityplancropplantings.fertilityplancropplantingid = fertilityplancropplantingblends.fertilityplancropplantingid WHERE (fertilityplancropplantingblends.blendid=@blendid) and (fertilityplancropplantings.cropplantingid=@cropplantingid) and (fertilityplancropplantings.fertilityplanid=@fertilityplanid) and (fertilityplancropplantings.deleted=0) and (fertilityplancropplantingblends.deleted=0)";
            lock (typeof(DatabaseLocker))
            {
                using (var SQLCon = new System.Data.SQLite.SQLiteConnection(fertilityPlan.DBInfo.ConnectionString))
                {
                    SQLCon.Open();
                    using (var SQLCmd = new System.Data.SQLite.SQLiteCommand(SQLString, SQLCon))
                    {
                        SQLCmd.Parameters.AddWithValue("@blendid", BlendID);
                        SQLCmd.Parameters.AddWithValue("@cropplantingid", CropPlantingID);
                        SQLCmd.Parameters.AddWithValue("@fertilityplanid", fertilityPlan.FertilityPlanID);

                        using (var dblItems = new DataTable())
                        {
                            using (var dbAdapter = new SRSQLiteDataAdapter(SQLCmd, fertilityPlan.TimingLogger))
                            {
                                dbAdapter.Fill(dblItems);
                                if (dblItems != null && dblItems.Rows != null && dblItems.Rows.Count > 0)
                                {
                                    foreach (DataRow drContact in dblItems.Rows)
                                    {
                                        RetVal = new FertilityPlanCropPlantingBlend(fertilityPlan.DBInfo);
                                        RetVal.LoadFromDataRow(drContact);
                                        // Only the first matching association is used, even when
                                        // duplicates exist; FixFertilityPlanCropPlantingBlends
                                        // removes such duplicates.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    SQLCon.Close();
                }
            }
            // If we were unable to retrieve one...we need to add one to the list here. 
            if (RetVal == null)
            {
                // The new association carries only the blend and link ids; rate and period keep
                // their constructor defaults.
                var fpcps = fertilityPlan.FertilityPlanCropPlantings();
                foreach (FertilityPlanCropPlanting fpcp in fpcps)
                {
                    if (fpcp.CropPlantingID == CropPlantingID)
                    {
                        // found this one...
                        RetVal = new FertilityPlanCropPlantingBlend(fertilityPlan.DBInfo);
                        RetVal.BlendID = BlendID;
                        RetVal.FertilityPlanCropPlantingID = fpcp.FertilityPlanCropPlantingID;
                        RetVal.Save();
                    }
                }
            }
            return RetVal;
        }
        /// <summary>
        /// For each listed planting, keeps the first association for each BlendID in the order
        /// returned by FertilityPlanCropPlantingBlends() and deletes the later ones. For example,
        /// blend B associated three times leaves one association. Fertilizer-only associations,
        /// whose BlendID is empty, are never touched.
        /// </summary>
        public static void FixFertilityPlanCropPlantingBlends(this FertilityPlan fertilityPlan)
        {
            var fertilityPlanCropPlantings = fertilityPlan.FertilityPlanCropPlantings();
            foreach (var fertilityPlanCropPlanting in fertilityPlanCropPlantings)
            {
                List<Guid> BlendsUsed = new List<Guid>();
                foreach(var fpcpb in fertilityPlanCropPlanting.FertilityPlanCropPlantingBlends())
                {
                    Guid BlendID = fpcpb.BlendID;
                    if(BlendID != Guid.Empty)
                    {
                        if(BlendsUsed.Contains(BlendID))
                        {
                            // Already there...delete this one
                            fpcpb.Delete();
                        }
                        else
                        {
                            BlendsUsed.Add(BlendID);
                        }
                    }    
                }
            }
        }
        /// <summary>
        /// Reorders plantings by field name while reusing the sortorder values they already have.
        /// Both lists are sorted, and the i-th smallest sortorder is given to the i-th name. For
        /// example, field "B" at 10 and field "A" at 20 become "A" at 10 and "B" at 20. Only
        /// entries whose value changes are saved.
        /// </summary>
        public static void SortReportByFieldName(this FertilityPlan fertilityPlan)
        {
            var fertilityPlanRows = fertilityPlan.FertilityPlanCropPlantings();
            List<FertilityPlanCropPlantingTemp> SortedTempList = new List<FertilityPlanCropPlantingTemp>();
            List<long> SortOrderList = new List<long>();
            foreach (var fertilityPlantRow in fertilityPlanRows)
            {
                FertilityPlanCropPlantingTemp fertilityPlanCropPlantingTemp = new FertilityPlanCropPlantingTemp();
                fertilityPlanCropPlantingTemp.FertilityPlanCropPlantingID = fertilityPlantRow.FertilityPlanCropPlantingID;
                fertilityPlanCropPlantingTemp.SortOrder = fertilityPlantRow.SortOrder;
                // Each field name is reached through the planting's CropPlanting and Field
                // properties for every entry.
                fertilityPlanCropPlantingTemp.FieldName = fertilityPlantRow.CropPlanting.Field.FieldName;
                fertilityPlanCropPlantingTemp.FertilityPlanCropPlanting = fertilityPlantRow;
                SortedTempList.Add(fertilityPlanCropPlantingTemp);
                SortOrderList.Add(fertilityPlantRow.SortOrder);
            }
            // List.Sort is not stable, so plantings whose field names compare equal may end up in
            // either order relative to each other.
            SortedTempList.Sort();
            SortOrderList.Sort();
            for (var i = 0; i < SortedTempList.Count; i++)
            {
                if (SortedTempList[i].SortOrder != SortOrderList[i])
                {
                    // Not the same...so it changed...
                    SortedTempList[i].FertilityPlanCropPlanting.SortOrder = SortOrderList[i];
                    SortedTempList[i].FertilityPlanCropPlanting.Save();
                }
            }
        }

        /// <summary>
        /// Returns true only when the contact has a farm contact record for the plan's farm that
        /// exists in the database and is marked as consultant or farmer. Any other contact,
        /// including one with no record, gets false.
        /// </summary>
        public static bool UserHasWriteAccess(this FertilityPlan fertilityplan, Contact contact)
        {
            bool RetVal = false;
            var farm = new Farm_Desktop(fertilityplan.DBInfo, fertilityplan.FarmID);
            var farmContact = farm.GetFarmContact(contact);
            if ((farmContact != null) && (farmContact.ExistsInDatabase == true))
            {
                if ((farmContact.IsConsultant == true) || (farmContact.IsFarmer == true))
                {
                    RetVal = true;
                }
            }
            return RetVal;
        }
    }
}
