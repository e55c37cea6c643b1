/*
 * Extension methods on FertilityPlanCropPlanting that read its blend and fertilizer rows from
 * SQLite, rate the nitrogen available to it, turn selected rows into field work orders, and pass
 * reordering and write-access checks on to other managers. The three lookup methods share one
 * pattern: a fresh connection for each call, an inner join from the plan-planting row to its blend
 * rows filtered by planting ID, plan ID and both deleted flags, and one
 * FertilityPlanCropPlantingBlend built from each returned ID. AddFieldWorkOrder builds on the
 * unfiltered lookup: it walks every row, skips zero rates, and saves each selected row under
 * either one shared seed order or a new fertilizer order for that row.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Scrutor;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Static holder so these methods can be called as members of FertilityPlanCropPlanting; it has
    /// no fields, so every method works only from the object passed in and the database.
    /// </summary>
    public static class FertilityPlanCropPlanting_Manager
    {
        /// <summary>
        /// Returns every non-deleted blend row linked to this planting within this plan, whatever
        /// its blend, fertilizer or application period, or an empty list when nothing matches. Only
        /// the ID column is read here; the rest of each returned object comes from its constructor,
        /// which is given the same DBInfo.
        /// </summary>
        public static List<FertilityPlanCropPlantingBlend> FertilityPlanCropPlantingBlends(this FertilityPlanCropPlanting fertilityPlanCropPlanting)
        {
            List<FertilityPlanCropPlantingBlend> returnValue = new List<FertilityPlanCropPlantingBlend>();

            // Both deleted flags are tested, so a soft-deleted plan-planting row hides all of its
            // blends even when the blend rows themselves are still live.
            const string query =
                "SELECT fertilityplancropplantingblends.fertilityplancropplantingblendid " +
                "FROM fertilityplancropplantings " +
                "INNER JOIN fertilityplancropplantingblends " +
                "ON fertilityplancropplantings.fertilityplancropplantingid = fertilityplancropplantingblends.fertilityplancropplantingid " +
                "WHERE " +
                "(fertilityplancropplantings.cropplantingid=@cropplantingid) and " +
                "(fertilityplancropplantings.fertilityplanid=@fertilityplanid) and " +
                "(fertilityplancropplantings.deleted=0) and " +
                "(fertilityplancropplantingblends.deleted=0)";

            // Each call opens its own connection from the object's DBInfo connection string, and
            // the using block disposes it even if Fill throws.
            using (SQLiteConnection conn = new SQLiteConnection(fertilityPlanCropPlanting.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(query, conn))
                {
                    command.Parameters.AddWithValue("@cropplantingid", fertilityPlanCropPlanting.CropPlantingID);
                    command.Parameters.AddWithValue("@fertilityplanid", fertilityPlanCropPlanting.FertilityPlanID);
                    using (System.Data.DataTable dataTable = new System.Data.DataTable())
                    {
                        // The adapter is given the object's TimingLogger along with the command,
                        // and Fill loads all matching rows into the table before any of them is
                        // converted.
                        using (var uCommand = new SRSQLiteDataAdapter(command, fertilityPlanCropPlanting.TimingLogger))
                        {
                            uCommand.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                foreach(System.Data.DataRow DR in dataTable.Rows)
                                {
                                    // The ID value is converted through its string form, so a
                                    // value that does not parse as a GUID throws out of the method
                                    // and no partial list is returned.
                                    Guid FertilityPlanCropPlantingBlendID = new Guid(DR["fertilityplancropplantingblendid"].ToString());
                                    returnValue.Add(new FertilityPlanCropPlantingBlend(fertilityPlanCropPlanting.DBInfo, FertilityPlanCropPlantingBlendID));
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Same lookup as FertilityPlanCropPlantingBlends, narrowed to the rows for one blend in
        /// one application period. The extra filters sit in the join's ON clause, which for an
        /// inner join keeps the same rows as putting them in WHERE.
        /// </summary>
        public static List<FertilityPlanCropPlantingBlend> FertilityPlanCropPlantingBlends_ForBlend(this FertilityPlanCropPlanting fertilityPlanCropPlanting, Guid BlendID, string applicationPeriod)
        {
            List<FertilityPlanCropPlantingBlend> returnValue = new List<FertilityPlanCropPlantingBlend>();

            const string query =
                "SELECT fertilityplancropplantingblends.fertilityplancropplantingblendid " +
                "FROM fertilityplancropplantings " +
                "INNER JOIN fertilityplancropplantingblends " +
                "ON (fertilityplancropplantings.fertilityplancropplantingid = fertilityplancropplantingblends.fertilityplancropplantingid) AND (fertilityplancropplantingblends.blendid = @blendid) AND (fertilityplancropplantingblends.applicationperiod = @applicationperiod)" +
                "WHERE " +
                "(fertilityplancropplantings.cropplantingid=@cropplantingid) and " +
                "(fertilityplancropplantings.fertilityplanid=@fertilityplanid) and " +
                "(fertilityplancropplantings.deleted=0) and " +
                "(fertilityplancropplantingblends.deleted=0)";

            using (SQLiteConnection conn = new SQLiteConnection(fertilityPlanCropPlanting.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(query, conn))
                {
                    command.Parameters.AddWithValue("@cropplantingid", fertilityPlanCropPlanting.CropPlantingID);
                    command.Parameters.AddWithValue("@fertilityplanid", fertilityPlanCropPlanting.FertilityPlanID);
                    command.Parameters.AddWithValue("@blendid", BlendID);
                    command.Parameters.AddWithValue("@applicationperiod", applicationPeriod);
                    using (System.Data.DataTable dataTable = new System.Data.DataTable())
                    {
                        using (var uCommand = new SRSQLiteDataAdapter(command, fertilityPlanCropPlanting.TimingLogger))
                        {
                            uCommand.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow DR in dataTable.Rows)
                                {
                                    Guid FertilityPlanCropPlantingBlendID = new Guid(DR["fertilityplancropplantingblendid"].ToString());
                                    returnValue.Add(new FertilityPlanCropPlantingBlend(fertilityPlanCropPlanting.DBInfo, FertilityPlanCropPlantingBlendID));
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Same lookup as the blend-specific version, but it matches fertilizerid instead of
        /// blendid together with the application period.
        /// </summary>
        public static List<FertilityPlanCropPlantingBlend> FertilityPlanCropPlantingBlends_ForFertilizer(this FertilityPlanCropPlanting fertilityPlanCropPlanting, Guid fertilizerID, string applicationPeriod)
        {
            List<FertilityPlanCropPlantingBlend> returnValue = new List<FertilityPlanCropPlantingBlend>();

            const string query =
                "SELECT fertilityplancropplantingblends.fertilityplancropplantingblendid " +
                "FROM fertilityplancropplantings " +
                "INNER JOIN fertilityplancropplantingblends " +
                "ON (fertilityplancropplantings.fertilityplancropplantingid = fertilityplancropplantingblends.fertilityplancropplantingid) AND (fertilityplancropplantingblends.fertilizerid = @fertilizerid) AND (fertilityplancropplantingblends.applicationperiod = @applicationperiod)" +
                "WHERE " +
                "(fertilityplancropplantings.cropplantingid=@cropplantingid) and " +
                "(fertilityplancropplantings.fertilityplanid=@fertilityplanid) and " +
                "(fertilityplancropplantings.deleted=0) and " +
                "(fertilityplancropplantingblends.deleted=0)";

            using (SQLiteConnection conn = new SQLiteConnection(fertilityPlanCropPlanting.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(query, conn))
                {
                    command.Parameters.AddWithValue("@cropplantingid", fertilityPlanCropPlanting.CropPlantingID);
                    command.Parameters.AddWithValue("@fertilityplanid", fertilityPlanCropPlanting.FertilityPlanID);
                    command.Parameters.AddWithValue("@fertilizerid", fertilizerID);
                    command.Parameters.AddWithValue("@applicationperiod", applicationPeriod);
                    using (System.Data.DataTable dataTable = new System.Data.DataTable())
                    {
                        using (var uCommand = new SRSQLiteDataAdapter(command, fertilityPlanCropPlanting.TimingLogger))
                        {
                            uCommand.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow DR in dataTable.Rows)
                                {
                                    Guid FertilityPlanCropPlantingBlendID = new Guid(DR["fertilityplancropplantingblendid"].ToString());
                                    returnValue.Add(new FertilityPlanCropPlantingBlend(fertilityPlanCropPlanting.DBInfo, FertilityPlanCropPlantingBlendID));
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }

            return returnValue;
        }


        /// <summary>
        /// Get The Nitrogen Available for the fertility plan's crop year
        /// </summary>
        public static long N_Current(this FertilityPlanCropPlanting fertilityPlanCropPlanting)
        {
            long returnValue = 0;
            // A planting ID of Guid.Empty returns 0 without touching the database. Otherwise the
            // plan and the planting are loaded by ID, the field's nitrogen for the plan's crop
            // year is fetched as a string, and TryParse keeps only whole numbers: "42" gives 42,
            // while "42.5" fails to parse and gives 0.
            if (fertilityPlanCropPlanting.CropPlantingID != System.Guid.Empty)
            {
                FertilityPlan Fertilityplan = new FertilityPlan(fertilityPlanCropPlanting.DBInfo, fertilityPlanCropPlanting.FertilityPlanID);
                CropPlanting cropPlanting = new CropPlanting(fertilityPlanCropPlanting.DBInfo, fertilityPlanCropPlanting.CropPlantingID);
                long.TryParse(FieldManager.N_ForYear(cropPlanting.Field, Fertilityplan.CropYear.ToString()), out returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// Maps the nitrogen figure onto five bands, testing the upper bounds in order: up to 10 is
        /// VL, 11 to 25 is L, 26 to 40 is M, 41 to 60 is H, and above 60 is VH. For example, 30
        /// fails the first two tests and gives M, and zero or negative values land in VL. Each test
        /// calls N_Current again, so a single rating can repeat its loads up to five times.
        /// </summary>
        public static string N_Rating(this FertilityPlanCropPlanting fertilityPlanCropPlanting)
        {
            string returnValue = "?";

            if (N_Current(fertilityPlanCropPlanting) <= 10)
            {
                returnValue = "VL";
            }
            else if (N_Current(fertilityPlanCropPlanting) <= 25)
            {
                returnValue = "L";
            }
            else if (N_Current(fertilityPlanCropPlanting) <= 40)
            {
                returnValue = "M";
            }
            else if (N_Current(fertilityPlanCropPlanting) <= 60)
            {
                returnValue = "H";
            }
            else if (N_Current(fertilityPlanCropPlanting) > 60)
            {
                returnValue = "VH";
            }

            return returnValue;
        }


        /// <summary>
        /// Creates work orders for the plan rows the caller selected and returns the number of
        /// orders created, not the number of lines saved. A blend row counts as selected when any
        /// entry has its BlendID, while a fertilizer row needs both FertilizerID and
        /// ApplicationPeriod to match. Rows also listed in selectedFertilityPlanBlendsWithSeed go
        /// onto one shared seed order, and every other selected row gets a new fertilizer order.
        /// For example, two seed-listed rows plus one other row give a count of 2.
        /// </summary>
        public static int AddFieldWorkOrder(this FertilityPlanCropPlanting fertilityPlanCropPlanting, List<FertilityPlanBlend> selectedFertilityPlanBlends, List<FertilityPlanBlend> selectedFertilityPlanBlendsWithSeed, FarmContact farmContact, string farmAcresUnit)
        {
            CropPlanting cropPlanting = fertilityPlanCropPlanting.CropPlanting;

            int ordersAdded = 0;

            
            // Holds the single seed order for this call; it stays null, and no seed order is
            // created, when no selected row appears in the with-seed list.
            FieldWorkOrder? seedWorkOrder = null;

            // Local function that creates the seed order on first use and counts it once; later
            // calls return the same order, so every seed-listed row shares it.
            FieldWorkOrder CreateSeedWorkOrderIfNecessary()
            {
                if (seedWorkOrder != null)
                {
                    return seedWorkOrder;
                }

                seedWorkOrder = CreateSeedWorkOrder(cropPlanting, farmContact);
                ordersAdded++;
                return seedWorkOrder;
            }

            // The metric choice is used only for fertilizer rows; blend rows always take the
            // blend's DefaultUnits.
            bool isMetric = IFertilizer_Manager.IsMetric(farmAcresUnit);

            foreach (FertilityPlanCropPlantingBlend fertilityPlanBlend in fertilityPlanCropPlanting.FertilityPlanCropPlantingBlends())
            {
                // Ignore blends/fertilizer with a rate of zero.
                if(fertilityPlanBlend.Rate == 0)
                {
                    continue;
                }

                // A row with a non-empty BlendID is handled as a blend even if it also has a
                // FertilizerID; the fertilizer branch runs only when BlendID is empty.
                if (fertilityPlanBlend.BlendID != Guid.Empty)
                {
                    // Blends are matched by BlendID alone, so selecting a blend also selects rows
                    // for that blend in any application period.
                    if (selectedFertilityPlanBlends.Any(t => t.BlendID == fertilityPlanBlend.BlendID))
                    {
                        // The total is the rate times the planting's acres, so a rate of 150 on 40
                        // acres gives 6000, in the unit parsed from the blend's default units.
                        FieldWorkOrderBlend fieldWorkOrderBlend = new FieldWorkOrderBlend(cropPlanting.DBInfo)
                        {
                            BlendID = fertilityPlanBlend.BlendID,
                            Rate = fertilityPlanBlend.Rate,
                            RateUnit = fertilityPlanBlend.Blend.DefaultUnits,
                            SortOrder = fertilityPlanBlend.SortOrder,
                            TotalQuantityOfProduct = (fertilityPlanBlend.Rate * cropPlanting.Acres),
                            TotalQuantityUnit = RateUnitStrings.ParseUnit(fertilityPlanBlend.Blend.DefaultUnits)
                        };

                        if (selectedFertilityPlanBlendsWithSeed.Any(t => t.BlendID == fertilityPlanBlend.BlendID))
                        {
                            seedWorkOrder = CreateSeedWorkOrderIfNecessary();
                            fieldWorkOrderBlend.FieldWorkOrderID = seedWorkOrder.FieldWorkOrderID;
                            // A new seed order starts with IsFertilizerWorkOrder set to false; the
                            // first blend or fertilizer attached to it sets the flag and saves the
                            // order, and later rows find the flag already set and skip that save.
                            if (!seedWorkOrder.IsFertilizerWorkOrder)
                            {
                                seedWorkOrder.IsFertilizerWorkOrder = true;
                                seedWorkOrder.Save();
                            }
                        }
                        else
                        {
                            // Rows that are not seed-listed never share an order: each one
                            // creates, saves and counts its own fertilizer order.
                            var fertilizerWorkOrder = CreateFertilizerWorkOrder(cropPlanting, farmContact);
                            ordersAdded++;

                            fieldWorkOrderBlend.FieldWorkOrderID = fertilizerWorkOrder.FieldWorkOrderID;
                        }

                        // The line is saved last, once FieldWorkOrderID points at the seed or
                        // fertilizer order chosen above.
                        fieldWorkOrderBlend.Save();
                    }
                }
                else if (fertilityPlanBlend.FertilizerID != Guid.Empty)
                {
                    if (selectedFertilityPlanBlends.Any(t => t.FertilizerID == fertilityPlanBlend.FertilizerID && t.ApplicationPeriod == fertilityPlanBlend.ApplicationPeriod))
                    {
                        // The same unit string feeds both RateUnit and the parsed
                        // TotalQuantityUnit, so the rate and the total always agree on units.
                        string rateUnit = isMetric ? fertilityPlanBlend.Fertilizer.DefaultUnitsMetric : fertilityPlanBlend.Fertilizer.DefaultUnits;

                        FieldWorkOrderFertilizer fieldWorkOrderFertilizer = new FieldWorkOrderFertilizer(cropPlanting.DBInfo)
                        {
                            FertilizerID = fertilityPlanBlend.FertilizerID,
                            Rate = fertilityPlanBlend.Rate,
                            RateUnit = rateUnit,
                            SortOrder = fertilityPlanBlend.SortOrder,
                            TotalQuantityOfProduct = (fertilityPlanBlend.Rate * cropPlanting.Acres),
                            TotalQuantityUnit = RateUnitStrings.ParseUnit(rateUnit)
                        };

                        if (selectedFertilityPlanBlendsWithSeed.Any(t => t.FertilizerID == fertilityPlanBlend.FertilizerID && t.ApplicationPeriod == fertilityPlanBlend.ApplicationPeriod))
                        {
                            seedWorkOrder = CreateSeedWorkOrderIfNecessary();
                            fieldWorkOrderFertilizer.FieldWorkOrderID = seedWorkOrder.FieldWorkOrderID;
                            if (!seedWorkOrder.IsFertilizerWorkOrder)
                            {
                                seedWorkOrder.IsFertilizerWorkOrder = true;
                                seedWorkOrder.Save();
                            }
                        }
                        else
                        {
                            var fertilizerWorkOrder = CreateFertilizerWorkOrder(cropPlanting, farmContact);
                            ordersAdded++;

                            fieldWorkOrderFertilizer.FieldWorkOrderID = fertilizerWorkOrder.FieldWorkOrderID;
                        }

                        fieldWorkOrderFertilizer.Save();
                    }
                }
            }

            return ordersAdded;
        }

        /// <summary>
        /// Saves a seed order for the planting whose window opens at the current UTC time, then
        /// saves one seed-rate line for each of the planting's varieties. The order is saved before
        /// the loop, and each line takes its FieldWorkOrderID afterwards.
        /// </summary>
        private static FieldWorkOrder CreateSeedWorkOrder(CropPlanting cropPlanting, FarmContact farmContact)
        {

            FieldWorkOrder returnValue = new FieldWorkOrder(cropPlanting.DBInfo);

            returnValue.FarmContactID = farmContact.FarmContactID;
            returnValue.IsSeedWorkOrder = true;
            returnValue.IsFertilizerWorkOrder = false;
            returnValue.CropPlantingID = cropPlanting.CropPlantingID;
            returnValue.FieldID = cropPlanting.FieldID;
            returnValue.FieldRegionID = cropPlanting.FieldRegionID;
            returnValue.SetWindowType(FieldWorkOrderWindowType.AfterStartDate);
            returnValue.WindowStart = DateTime.UtcNow;

            // The consultant test comes first, so a contact that is both consultant and farmer
            // sets only ApprovedByConsultant, and a contact that is neither leaves both approvals
            // unset.
            if (farmContact.IsConsultant)
            {
                returnValue.ApprovedByConsultant = true;
            }
            else if (farmContact.IsFarmer)
            {
                returnValue.ApprovedByFarmer = true;
            }

            returnValue.Acres = cropPlanting.Acres;
            returnValue.Save();

            // Each variety's total is the planting's acres times that variety's rate, so 40 acres
            // at a rate of 32 gives 1280.
            foreach(CropPlantingVariety cropPlantingVariety in CropPlantingManager.Varieties(cropPlanting))
            {
                var fieldWorkOrderSeedRate = new FieldWorkOrderSeedRate(cropPlanting.DBInfo)
                {
                    CropPlantingVarietyID = cropPlantingVariety.CropPlantingVarietyID,
                    CropVarietyID = cropPlantingVariety.CropVariety.CropVarietyID,
                    CropVarietyName = cropPlantingVariety.CropVariety.CropAndVarietyString,
                    FieldWorkOrderID = returnValue.FieldWorkOrderID,
                    Rate = cropPlantingVariety.Rate,
                    RateUnit = cropPlantingVariety.RateUnit,
                    TotalRequired = cropPlanting.Acres * cropPlantingVariety.Rate,
                    TotalRequiredUnit = RateUnitStrings.ParseUnit(cropPlantingVariety.RateUnit)
                };
                fieldWorkOrderSeedRate.Save();
            }

            return returnValue;
        }

        /// <summary>
        /// Sets the same fields as the seed order but is flagged as a fertilizer order only and
        /// gets no seed-rate lines. Only a consultant marks it approved; unlike the seed order, a
        /// farmer contact leaves it unapproved.
        /// </summary>
        private static FieldWorkOrder CreateFertilizerWorkOrder(CropPlanting cropPlanting, FarmContact farmContact)
        {

            FieldWorkOrder returnValue = new FieldWorkOrder(cropPlanting.DBInfo);
            returnValue.FarmContactID = farmContact.FarmContactID;
            returnValue.IsSeedWorkOrder = false;
            returnValue.IsFertilizerWorkOrder = true;
            returnValue.CropPlantingID = cropPlanting.CropPlantingID;
            returnValue.FieldID = cropPlanting.FieldID;
            returnValue.FieldRegionID = cropPlanting.FieldRegionID;
            returnValue.SetWindowType(FieldWorkOrderWindowType.AfterStartDate);
            returnValue.WindowStart = DateTime.UtcNow;

            if (farmContact.IsConsultant)
            {
                returnValue.ApprovedByConsultant = true;
            }

            returnValue.Acres = cropPlanting.Acres;
            returnValue.Save();

            return returnValue;
        }

        /// <summary>
        /// Reordering is handled by FertilityPlan_Manager, using this planting's ID within this
        /// object's plan.
        /// </summary>
        public static void MoveUp(this FertilityPlanCropPlanting fertilityPlanCropPlanting)
        {
            FertilityPlan_Manager.MoveCropPlantingUp(fertilityPlanCropPlanting.FertilityPlan, fertilityPlanCropPlanting.CropPlantingID);
        }

        public static void MoveDown(this FertilityPlanCropPlanting fertilityPlanCropPlanting)
        {
            FertilityPlan_Manager.MoveCropPlantingDown(fertilityPlanCropPlanting.FertilityPlan, fertilityPlanCropPlanting.CropPlantingID);
        }

        /// <summary>
        /// Write access is decided only by the linked crop planting: it is loaded by ID, and the
        /// contact is checked against it.
        /// </summary>
        public static bool UserHasWriteAccess(this FertilityPlanCropPlanting fertilityplancropplanting, Contact contact)
        {
            bool returnValue = false;

            var cropPlanting = new CropPlanting(fertilityplancropplanting.DBInfo, fertilityplancropplanting.CropPlantingID);

            if(CropPlantingManager.UserHasWriteAccess(cropPlanting, contact))
            {
                returnValue = true;
            }

            return returnValue;
        }
    }
}
