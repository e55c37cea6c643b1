using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Extension methods on FieldWorkOrder: its linked rows, its status, who may change or cancel
    /// it, and the field operations that record the work done. Every query opens its own
    /// connection from the work order's DBInfo.
    /// </summary>
    public static class FieldWorkOrder_Manager
    {
        #region linked rows

        /// <summary>
        /// Runs a query that selects one id column with the work order's id as @fieldworkorderid
        /// and returns the ids in the order the query gives them.
        /// </summary>
        private static List<Guid> Ids(FieldWorkOrder fieldWorkOrder, string sql, string idColumn)
        {
            List<Guid> ids = new List<Guid>();
            using (SQLiteConnection conn = new SQLiteConnection(fieldWorkOrder.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@fieldworkorderid", fieldWorkOrder.FieldWorkOrderID);
                    using (DataTable dt = new DataTable())
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, fieldWorkOrder.TimingLogger))
                    {
                        da.Fill(dt);
                        foreach (DataRow row in dt.Rows)
                        {
                            ids.Add(new Guid(row[idColumn].ToString()));
                        }
                    }
                }
                conn.Close();
            }
            return ids;
        }

        /// <summary>
        /// The live field operations done against this work order, oldest first.
        /// </summary>
        public static List<FieldOperation> FieldOperations(this FieldWorkOrder fieldWorkOrder)
        {
            return Ids(fieldWorkOrder, "SELECT fieldoperationid FROM fieldoperations WHERE fieldworkorderid=@fieldworkorderid and deleted=0 ORDER BY starttimestamp", "fieldoperationid")
                .Select(id => new FieldOperation(fieldWorkOrder.DBInfo, id)).ToList();
        }

        public static List<FieldWorkOrderProduct> FieldWorkOrderProducts(this FieldWorkOrder fieldWorkOrder)
        {
            return Ids(fieldWorkOrder, "SELECT fieldworkorderproductid FROM fieldworkorderproducts WHERE fieldworkorderid=@fieldworkorderid and deleted=0 ORDER BY sortorder", "fieldworkorderproductid")
                .Select(id => new FieldWorkOrderProduct(fieldWorkOrder.DBInfo, id)).ToList();
        }

        public static List<FieldWorkOrderFertilizer> FieldWorkOrderFertilizers(this FieldWorkOrder fieldWorkOrder)
        {
            return Ids(fieldWorkOrder, "SELECT fieldworkorderfertilizerid FROM fieldworkorderfertilizers WHERE fieldworkorderid=@fieldworkorderid and deleted=0 ORDER BY sortorder", "fieldworkorderfertilizerid")
                .Select(id => new FieldWorkOrderFertilizer(fieldWorkOrder.DBInfo, id)).ToList();
        }

        public static List<FieldWorkOrderBlend> FieldWorkOrderBlends(this FieldWorkOrder fieldWorkOrder)
        {
            return Ids(fieldWorkOrder, "SELECT fieldworkorderblendid FROM fieldworkorderblends WHERE fieldworkorderid=@fieldworkorderid and deleted=0 ORDER BY sortorder", "fieldworkorderblendid")
                .Select(id => new FieldWorkOrderBlend(fieldWorkOrder.DBInfo, id)).ToList();
        }

        public static List<FieldWorkOrderSeedRate> FieldWorkOrderSeedRates(this FieldWorkOrder fieldWorkOrder)
        {
            return Ids(fieldWorkOrder, "SELECT fieldworkorderseedrateid FROM fieldworkorderseedrates WHERE fieldworkorderid=@fieldworkorderid and deleted=0", "fieldworkorderseedrateid")
                .Select(id => new FieldWorkOrderSeedRate(fieldWorkOrder.DBInfo, id)).ToList();
        }

        public static List<FieldWorkOrderFieldWork> FieldWorkOrderFieldWork(this FieldWorkOrder fieldWorkOrder)
        {
            return Ids(fieldWorkOrder, "SELECT fieldworkorderfieldworkid FROM fieldworkorderfieldworks WHERE fieldworkorderid=@fieldworkorderid and deleted=0", "fieldworkorderfieldworkid")
                .Select(id => new FieldWorkOrderFieldWork(fieldWorkOrder.DBInfo, id)).ToList();
        }

        public static List<FieldWorkOrderHarvest> FieldWorkOrderHarvests(this FieldWorkOrder fieldWorkOrder)
        {
            return Ids(fieldWorkOrder, "SELECT fieldworkorderharvestid FROM fieldworkorderharvests WHERE fieldworkorderid=@fieldworkorderid and deleted=0", "fieldworkorderharvestid")
                .Select(id => new FieldWorkOrderHarvest(fieldWorkOrder.DBInfo, id)).ToList();
        }

        public static List<IFieldWorkOrderSoilTest> FieldWorkOrderSoilTests(this FieldWorkOrder fieldWorkOrder)
        {
            return Ids(fieldWorkOrder, "SELECT fieldworkordersoiltestid FROM fieldworkordersoiltests WHERE fieldworkorderid=@fieldworkorderid and deleted=0", "fieldworkordersoiltestid")
                .Select(id => (IFieldWorkOrderSoilTest)new FieldWorkOrderSoilTest(fieldWorkOrder.DBInfo, id)).ToList();
        }

        /// <summary>
        /// The live prescriptions made for this work order, oldest first.
        /// </summary>
        public static List<VariableRatePrescription> VariableRatePrescriptions(this FieldWorkOrder fieldWorkOrder)
        {
            return Ids(fieldWorkOrder, "SELECT variablerateprescriptionid FROM variablerateprescriptions WHERE fieldworkorderid=@fieldworkorderid and deleted=0 ORDER BY prescriptiondate", "variablerateprescriptionid")
                .Select(id => new VariableRatePrescription(fieldWorkOrder.DBInfo, id)).ToList();
        }

        /// <summary>
        /// The live weed observations made for this work order (the scouting screens store the
        /// work order's id in their fieldoperationid), in one of its field operations or against
        /// one of its observation requests, oldest first.
        /// </summary>
        public static List<WeedObservation> WeedObservations(this FieldWorkOrder fieldWorkOrder)
        {
            return Ids(fieldWorkOrder, "SELECT weedobservationid FROM weedobservations WHERE deleted=0 and (fieldoperationid=@fieldworkorderid or fieldoperationid IN (SELECT fieldoperationid FROM fieldoperations WHERE fieldworkorderid=@fieldworkorderid and deleted=0) or weedobservationrequestid IN (SELECT weedobservationrequestid FROM weedobservationrequests WHERE fieldworkorderid=@fieldworkorderid and deleted=0)) ORDER BY observationdate", "weedobservationid")
                .Select(id => new WeedObservation(fieldWorkOrder.DBInfo, id)).ToList();
        }

        public static List<Note> NotesList(this FieldWorkOrder fieldWorkOrder)
        {
            return Note_Manager.GetNotes(fieldWorkOrder.DBInfo, NoteType.FieldWorkOrderNote, fieldWorkOrder.FieldWorkOrderID);
        }

        /// <summary>
        /// The free window texts this farm contact has given its work orders, most recent first,
        /// each once, for picking again.
        /// </summary>
        public static List<string> WindowDetailsHistory(DBInfo dbinfo, Guid farmContactID)
        {
            List<string> history = new List<string>();
            using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand("SELECT fieldworkorderwindow FROM fieldworkorders WHERE farmcontactid=@farmcontactid and deleted=0 and fieldworkorderwindow<>'' GROUP BY fieldworkorderwindow ORDER BY MAX(workorderdate) DESC", conn))
                {
                    cmd.Parameters.AddWithValue("@farmcontactid", farmContactID);
                    using (DataTable dt = new DataTable())
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                    {
                        da.Fill(dt);
                        foreach (DataRow row in dt.Rows)
                        {
                            history.Add(row["fieldworkorderwindow"].ToString());
                        }
                    }
                }
                conn.Close();
            }
            return history;
        }

        #endregion

        #region status and access

        /// <summary>
        /// The priority names a work order can be given, highest first.
        /// </summary>
        public static List<string> StandardPriorities(this FieldWorkOrder fieldWorkOrder)
        {
            return new List<string> { "Very High", "High", "Normal", "Low", "Very Low" };
        }

        /// <summary>
        /// Open, Partly Complete (open with work already recorded), Completed or Cancelled.
        /// </summary>
        public static string StatusString2(this FieldWorkOrder fieldWorkOrder)
        {
            if (fieldWorkOrder.CancelledByConsultant || fieldWorkOrder.CancelledByFarmer)
                return "Cancelled";
            if (fieldWorkOrder.Completed || fieldWorkOrder.CompletedWithChanges)
                return "Completed";
            return fieldWorkOrder.FieldOperations().Count > 0 ? "Partly Complete" : "Open";
        }

        /// <summary>
        /// The status as shown in work order lists, naming who cancelled and whether the work
        /// differed from the recommendation.
        /// </summary>
        public static string StatusString(this FieldWorkOrder fieldWorkOrder)
        {
            if (fieldWorkOrder.CancelledByConsultant)
                return "Cancelled by Consultant";
            if (fieldWorkOrder.CancelledByFarmer)
                return "Cancelled by Farmer";
            if (fieldWorkOrder.CompletedWithChanges)
                return "Completed with Changes";
            if (fieldWorkOrder.Completed)
                return "Completed";
            return fieldWorkOrder.FieldOperations().Count > 0 ? "Partly Complete" : "Open";
        }

        /// <summary>
        /// One line per recommended product, with its rate, for a quick look at the work order.
        /// </summary>
        public static string PreviewDetailsString(this FieldWorkOrder fieldWorkOrder)
        {
            List<string> lines = new List<string>();
            foreach (var seedRate in fieldWorkOrder.FieldWorkOrderSeedRates())
                lines.Add($"{seedRate.CropAndVarietyString} {seedRate.Rate} {seedRate.RateUnit}");
            foreach (var fertilizer in fieldWorkOrder.FieldWorkOrderFertilizers())
                lines.Add($"{new Fertilizer(fieldWorkOrder.DBInfo, fertilizer.FertilizerID).FertilizerName} {fertilizer.Rate} {fertilizer.RateUnit}");
            foreach (var blend in fieldWorkOrder.FieldWorkOrderBlends())
                lines.Add($"{new Blend(fieldWorkOrder.DBInfo, blend.BlendID).Description} {blend.Rate} {blend.RateUnit}");
            foreach (var product in fieldWorkOrder.FieldWorkOrderProducts())
                lines.Add($"{product.HerbicideName} {product.Rate} {product.RateType}");
            foreach (var fieldWork in fieldWorkOrder.FieldWorkOrderFieldWork())
                lines.Add(fieldWork.FieldWorkType);
            foreach (var harvest in fieldWorkOrder.FieldWorkOrderHarvests())
                lines.Add(harvest.HarvestOperationType);
            if (fieldWorkOrder.Description != "")
                lines.Add(fieldWorkOrder.Description);
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// When the work was finished: the latest end of its field operations, or MinValue when
        /// none was recorded.
        /// </summary>
        public static DateTime GetWorkOrderDateCompleted(this FieldWorkOrder fieldWorkOrder)
        {
            var operations = fieldWorkOrder.FieldOperations();
            return operations.Count > 0 ? operations.Max(o => o.EndTimeStamp) : DateTime.MinValue;
        }

        /// <summary>
        /// What the recorded work did differently from the recommendation: acres, and each seed
        /// rate, fertilizer, blend and product whose rate differs or that was not recommended.
        /// </summary>
        public static List<string> GetChangesList(this FieldWorkOrder fieldWorkOrder)
        {
            List<string> changes = new List<string>();
            var operations = fieldWorkOrder.FieldOperations();
            double acresDone = operations.Sum(o => o.Acres);
            if (operations.Count > 0 && acresDone != fieldWorkOrder.Acres)
                changes.Add($"Acres: recommended {fieldWorkOrder.Acres}, done {acresDone}");

            foreach (FieldOperation operation in operations)
            {
                foreach (var seedRate in operation.FieldOperationSeedRates())
                {
                    var recommended = new FieldWorkOrderSeedRate(fieldWorkOrder.DBInfo, seedRate.FieldWorkOrderSeedRateID);
                    AddChange(changes, seedRate.CropVarietyName, recommended.ExistsInDatabase, $"{recommended.Rate} {recommended.RateUnit}", $"{seedRate.Rate} {seedRate.RateUnit}");
                }
                foreach (var fertilizer in operation.FieldOperationFertilizers())
                {
                    var recommended = new FieldWorkOrderFertilizer(fieldWorkOrder.DBInfo, fertilizer.FieldWorkOrderFertilizerID);
                    AddChange(changes, new Fertilizer(fieldWorkOrder.DBInfo, fertilizer.FertilizerID).FertilizerName, recommended.ExistsInDatabase, $"{recommended.Rate} {recommended.RateUnit}", $"{fertilizer.Rate} {fertilizer.RateUnit}");
                }
                foreach (var blend in operation.FieldOperationBlends())
                {
                    var recommended = new FieldWorkOrderBlend(fieldWorkOrder.DBInfo, blend.FieldWorkOrderBlendID);
                    AddChange(changes, new Blend(fieldWorkOrder.DBInfo, blend.BlendID).Description, recommended.ExistsInDatabase, $"{recommended.Rate} {recommended.RateUnit}", $"{blend.Rate} {blend.RateUnit}");
                }
                foreach (var product in operation.FieldOperationProducts())
                {
                    var recommended = new FieldWorkOrderProduct(fieldWorkOrder.DBInfo, product.FieldWorkOrderProductID);
                    AddChange(changes, product.HerbicideName, recommended.ExistsInDatabase, $"{recommended.Rate} {recommended.RateType}", $"{product.Rate} {product.RateType}");
                }
            }
            return changes;
        }

        private static void AddChange(List<string> changes, string name, bool wasRecommended, string recommended, string applied)
        {
            if (!wasRecommended)
                changes.Add($"{name}: {applied} added");
            else if (recommended != applied)
                changes.Add($"{name}: recommended {recommended}, applied {applied}");
        }

        /// <summary>
        /// Write access is decided by the work order's crop planting.
        /// </summary>
        public static bool UserHasWriteAccess(this FieldWorkOrder fieldWorkOrder, Contact contact)
        {
            bool access = false;
            if (fieldWorkOrder.CropPlantingID != Guid.Empty)
            {
                access = CropPlantingManager.UserHasWriteAccess(new CropPlanting(fieldWorkOrder.DBInfo, fieldWorkOrder.CropPlantingID), contact);
            }
            return access;
        }

        /// <summary>
        /// Only consultants and farmers may delete, and only a work order that is neither
        /// completed nor cancelled and has no work recorded against it.
        /// </summary>
        public static bool DeleteableByFarmContact(this FieldWorkOrder fieldWorkOrder, Guid FarmContactID)
        {
            FarmContact farmContact = new FarmContact(fieldWorkOrder.DBInfo, FarmContactID);
            if (!(farmContact.IsConsultant || farmContact.IsFarmer))
                return false;
            if (fieldWorkOrder.Completed || fieldWorkOrder.CompletedWithChanges || fieldWorkOrder.CancelledByConsultant || fieldWorkOrder.CancelledByFarmer)
                return false;
            return fieldWorkOrder.FieldOperations().Count == 0;
        }

        /// <summary>
        /// A consultant's cancel marks the order cancelled by consultant, a farmer's by farmer;
        /// anyone else cannot cancel. Returns whether the order was cancelled.
        /// </summary>
        public static bool CancelByFarmContact(this FieldWorkOrder fieldWorkOrder, Guid FarmContactID)
        {
            FarmContact farmContact = new FarmContact(fieldWorkOrder.DBInfo, FarmContactID);
            if (farmContact.IsConsultant)
                fieldWorkOrder.CancelledByConsultant = true;
            else if (farmContact.IsFarmer)
                fieldWorkOrder.CancelledByFarmer = true;
            else
                return false;
            fieldWorkOrder.Save();
            return true;
        }

        #endregion

        #region completion

        /// <summary>
        /// Marks the order done: completed as recommended, or completed with changes when the
        /// recorded work differs from the recommendation.
        /// </summary>
        public static void SetCompleted(this FieldWorkOrder fieldWorkOrder)
        {
            if (fieldWorkOrder.GetChangesList().Count > 0)
            {
                fieldWorkOrder.Completed = false;
                fieldWorkOrder.CompletedWithChanges = true;
            }
            else
            {
                fieldWorkOrder.Completed = true;
                fieldWorkOrder.CompletedWithChanges = false;
            }
            fieldWorkOrder.Save();
        }

        /// <summary>
        /// Reopens a completed order; the recorded work stays.
        /// </summary>
        public static void CancelCompleted(this FieldWorkOrder fieldWorkOrder, Guid sourceScreen)
        {
            fieldWorkOrder.Completed = false;
            fieldWorkOrder.CompletedWithChanges = false;
            fieldWorkOrder.Save(sourceScreen);
        }

        /// <summary>
        /// A new field operation for the order by the farm contact, over the given acres, starting
        /// and ending now; it is saved before it is returned.
        /// </summary>
        private static FieldOperation NewFieldOperation(FieldWorkOrder fieldWorkOrder, Guid farmContactID, Guid sourceScreen, double acres, string fieldOperationSubType)
        {
            FieldOperation fieldOperation = new FieldOperation(fieldWorkOrder.DBInfo);
            fieldOperation.FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID;
            fieldOperation.CropPlantingID = fieldWorkOrder.CropPlantingID;
            fieldOperation.FieldID = fieldWorkOrder.FieldID;
            fieldOperation.FieldRegionID = fieldWorkOrder.FieldRegionID;
            fieldOperation.FarmContactID = farmContactID;
            fieldOperation.Acres = acres;
            fieldOperation.StartTimeStamp = DateTime.UtcNow;
            fieldOperation.EndTimeStamp = fieldOperation.StartTimeStamp;
            fieldOperation.FieldOperationSubType = fieldOperationSubType;
            fieldOperation.Save(sourceScreen);
            return fieldOperation;
        }

        /// <summary>
        /// Records the work as done exactly as recommended over the given acres: a field operation
        /// carrying every recommended seed rate, fertilizer, blend, product, field work and harvest.
        /// </summary>
        private static FieldOperation AddFieldOperationAsRecommended(FieldWorkOrder fieldWorkOrder, Guid farmContactID, Guid sourceScreen, double acres)
        {
            FieldOperation fieldOperation = NewFieldOperation(fieldWorkOrder, farmContactID, sourceScreen, acres, "");
            fieldWorkOrder.CopyRecommendedItems(fieldOperation, acres);
            return fieldOperation;
        }

        /// <summary>
        /// Saves on the field operation a copy of every recommended seed rate, fertilizer, blend,
        /// product (over the given acres), field work and harvest of the order.
        /// </summary>
        public static void CopyRecommendedItems(this FieldWorkOrder fieldWorkOrder, FieldOperation fieldOperation, double acres)
        {
            DBInfo dbinfo = fieldWorkOrder.DBInfo;
            foreach (var seedRate in fieldWorkOrder.FieldWorkOrderSeedRates())
            {
                new FieldOperationSeedRate(dbinfo)
                {
                    FieldOperationID = fieldOperation.FieldOperationID,
                    FieldWorkOrderSeedRateID = seedRate.FieldWorkOrderSeedRateID,
                    CropPlantingVarietyID = seedRate.CropPlantingVarietyID,
                    CropVarietyID = seedRate.CropVarietyID,
                    CropVarietyName = seedRate.CropVarietyName,
                    Rate = seedRate.Rate,
                    RateUnit = seedRate.RateUnit
                }.Save();
            }
            foreach (var fertilizer in fieldWorkOrder.FieldWorkOrderFertilizers())
            {
                new FieldOperationFertilizer(dbinfo)
                {
                    FieldOperationID = fieldOperation.FieldOperationID,
                    FertilizerID = fertilizer.FertilizerID,
                    Rate = fertilizer.Rate,
                    RateUnit = fertilizer.RateUnit,
                    FieldWorkOrderFertilizerID = fertilizer.FieldWorkOrderFertilizerID
                }.Save();
            }
            foreach (var blend in fieldWorkOrder.FieldWorkOrderBlends())
            {
                new FieldOperationBlend(dbinfo)
                {
                    FieldOperationID = fieldOperation.FieldOperationID,
                    BlendID = blend.BlendID,
                    Rate = blend.Rate,
                    RateUnit = blend.RateUnit,
                    FieldWorkOrderBlendID = blend.FieldWorkOrderBlendID
                }.Save();
            }
            foreach (var product in fieldWorkOrder.FieldWorkOrderProducts())
            {
                new FieldOperationProduct(dbinfo)
                {
                    FieldOperationID = fieldOperation.FieldOperationID,
                    HerbicideID = product.HerbicideID,
                    HerbicideName = product.HerbicideName,
                    Rate = product.Rate,
                    RateType = product.RateType,
                    Notes = product.Notes,
                    TotalQuantityOfProduct = product.TotalQuantityOfProduct,
                    TotalQuantityUnit = product.TotalQuantityUnit,
                    Acres = acres,
                    HoursRainFast = product.HoursRainFast,
                    HerbicideGroup = product.HerbicideGroup,
                    FieldWorkOrderProductID = product.FieldWorkOrderProductID
                }.Save();
            }
            foreach (var fieldWork in fieldWorkOrder.FieldWorkOrderFieldWork())
            {
                new FieldOperationFieldWork(dbinfo)
                {
                    FieldOperationID = fieldOperation.FieldOperationID,
                    FieldWorkType = fieldWork.FieldWorkType,
                    Notes = fieldWork.Notes,
                    FieldWorkOrderFieldWorkID = fieldWork.FieldWorkOrderFieldWorkID
                }.Save();
            }
            foreach (var harvest in fieldWorkOrder.FieldWorkOrderHarvests())
            {
                new FieldOperationHarvest(dbinfo)
                {
                    FieldOperationID = fieldOperation.FieldOperationID,
                    HarvestOperationType = harvest.HarvestOperationType,
                    Notes = harvest.Notes,
                    FieldWorkOrderHarvestID = harvest.FieldWorkOrderHarvestID
                }.Save();
            }
        }

        /// <summary>
        /// Records the whole order as done as recommended and marks it completed.
        /// </summary>
        public static FieldOperation CompletedWorkOrderAsRecommended(this FieldWorkOrder fieldWorkOrder, Guid farmContactId, Guid sourceScreen)
        {
            FieldOperation fieldOperation = AddFieldOperationAsRecommended(fieldWorkOrder, farmContactId, sourceScreen, fieldWorkOrder.Acres);
            fieldWorkOrder.SetCompleted();
            return fieldOperation;
        }

        /// <summary>
        /// Records the acres not yet covered by earlier operations as done as recommended, then
        /// marks the order completed (with changes when the earlier work differed).
        /// </summary>
        public static FieldOperation CompletedWorkOrderRemainingAcresAsRecommended(this FieldWorkOrder fieldWorkOrder, Guid farmContactID)
        {
            double remainingAcres = Math.Max(0, fieldWorkOrder.Acres - fieldWorkOrder.FieldOperations().Sum(o => o.Acres));
            FieldOperation fieldOperation = AddFieldOperationAsRecommended(fieldWorkOrder, farmContactID, Guid.Empty, remainingAcres);
            fieldWorkOrder.SetCompleted();
            return fieldOperation;
        }

        /// <summary>
        /// A SWAT Maps, ground truthing, reporting or soil sampling job is done in one operation of
        /// the given kind over the order's acres, which completes the order.
        /// </summary>
        private static FieldOperation CompleteWithOperation(FieldWorkOrder fieldWorkOrder, Guid farmContactID, Guid sourceScreen, string fieldOperationSubType)
        {
            FieldOperation fieldOperation = NewFieldOperation(fieldWorkOrder, farmContactID, sourceScreen, fieldWorkOrder.Acres, fieldOperationSubType);
            fieldWorkOrder.Completed = true;
            fieldWorkOrder.Save(sourceScreen);
            return fieldOperation;
        }

        public static FieldOperation AddFieldOperation_SwatMaps(this FieldWorkOrder fieldWorkOrder, Guid farmContactId, Guid sourceScreen, string operation)
        {
            return CompleteWithOperation(fieldWorkOrder, farmContactId, sourceScreen, operation);
        }

        public static FieldOperation AddFieldOperation_GroundTruthing(this FieldWorkOrder fieldWorkOrder, Guid farmContactID, Guid sourceScreen, string operation)
        {
            return CompleteWithOperation(fieldWorkOrder, farmContactID, sourceScreen, operation);
        }

        public static FieldOperation AddFieldOperation_Reporting(this FieldWorkOrder fieldWorkOrder, Guid farmContactID, Guid sourceScreen, string fieldOperationSubType)
        {
            return CompleteWithOperation(fieldWorkOrder, farmContactID, sourceScreen, fieldOperationSubType);
        }

        public static FieldOperation AddFieldOperation_SoilSampling(this FieldWorkOrder fieldWorkOrder, Guid farmContactID, Guid sourceScreen, string fieldOperationSubType)
        {
            return CompleteWithOperation(fieldWorkOrder, farmContactID, sourceScreen, fieldOperationSubType);
        }

        #endregion

        #region changes to the order

        /// <summary>
        /// Gives the contact the role on this order, through the contact's farm contact on the
        /// order's farm; returns the existing role when it is already held, null when the contact
        /// is not on the farm.
        /// </summary>
        public static FieldWorkOrderRole AddWorkOrderRole(this FieldWorkOrder fieldWorkOrder, Guid contactId, string roleName)
        {
            DBInfo dbinfo = fieldWorkOrder.DBInfo;
            FarmContact farmContact = Farm_Manager.GetFarmContact(new Farm_Desktop(dbinfo, fieldWorkOrder.CropPlanting.FarmID), new Contact(dbinfo, contactId));
            if (farmContact == null || !farmContact.ExistsInDatabase)
                return null;

            foreach (Guid id in Ids(fieldWorkOrder, "SELECT fieldworkorderroleid FROM fieldworkorderroles WHERE fieldworkorderid=@fieldworkorderid and deleted=0", "fieldworkorderroleid"))
            {
                FieldWorkOrderRole existing = new FieldWorkOrderRole(dbinfo, id);
                if (existing.FarmContactID == farmContact.FarmContactID && existing.Role == roleName)
                    return existing;
            }

            FieldWorkOrderRole role = new FieldWorkOrderRole(dbinfo)
            {
                FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID,
                FarmContactID = farmContact.FarmContactID,
                Role = roleName
            };
            role.Save();
            return role;
        }

        public static void AddVariableRatePrescription(this FieldWorkOrder fieldWorkOrder, VariableRatePrescription variableRatePrescription)
        {
            variableRatePrescription.FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID;
            variableRatePrescription.Save();
        }

        /// <summary>
        /// Unlinks the prescription from the order; the prescription itself stays.
        /// </summary>
        public static void RemoveVariableRatePrescription(this FieldWorkOrder fieldWorkOrder, VariableRatePrescription variableRatePrescription)
        {
            if (variableRatePrescription.FieldWorkOrderID == fieldWorkOrder.FieldWorkOrderID)
            {
                variableRatePrescription.FieldWorkOrderID = Guid.Empty;
                variableRatePrescription.Save();
            }
        }

        public static void DeleteVariableRatePrescription(this FieldWorkOrder fieldWorkOrder, VariableRatePrescription variableRatePrescription)
        {
            if (variableRatePrescription.FieldWorkOrderID == fieldWorkOrder.FieldWorkOrderID)
            {
                variableRatePrescription.Delete();
            }
        }

        /// <summary>
        /// Swaps the product's place with the one before it in the order's product list.
        /// </summary>
        public static void MoveProductUp(this FieldWorkOrder fieldWorkOrder, FieldWorkOrderProduct product)
        {
            MoveProduct(fieldWorkOrder, product, -1);
        }

        public static void MoveProductDown(this FieldWorkOrder fieldWorkOrder, FieldWorkOrderProduct product)
        {
            MoveProduct(fieldWorkOrder, product, 1);
        }

        /// <summary>
        /// Renumbers the products 0, 1, 2... in list order with the product moved one place, so
        /// equal sort orders do not stop the move.
        /// </summary>
        private static void MoveProduct(FieldWorkOrder fieldWorkOrder, FieldWorkOrderProduct product, int step)
        {
            var products = fieldWorkOrder.FieldWorkOrderProducts();
            int index = products.FindIndex(p => p.FieldWorkOrderProductID == product.FieldWorkOrderProductID);
            int newIndex = index + step;
            if (index < 0 || newIndex < 0 || newIndex >= products.Count)
                return;
            var moved = products[index];
            products.RemoveAt(index);
            products.Insert(newIndex, moved);
            for (int i = 0; i < products.Count; i++)
            {
                if (products[i].SortOrder != i)
                {
                    products[i].SortOrder = i;
                    products[i].Save();
                }
            }
            product.SortOrder = newIndex;
        }

        /// <summary>
        /// Puts the work order just above the other one in the priority order (priority highest
        /// first, then sort order lowest first): it takes the other's priority and a sort order
        /// one below it. Returns false when either order has no stored row.
        /// </summary>
        public static bool MoveWorkOrderPriorityAbove(this FieldWorkOrder fieldWorkOrder, FieldWorkOrder fieldWorkOrderAbove)
        {
            if (!fieldWorkOrder.ExistsInDatabase || !fieldWorkOrderAbove.ExistsInDatabase)
                return false;
            FieldWorkOrderPriority priority = fieldWorkOrder.FieldWorkOrderPriority;
            FieldWorkOrderPriority priorityAbove = fieldWorkOrderAbove.FieldWorkOrderPriority;
            priority.Priority = priorityAbove.Priority;
            priority.SortOrder = priorityAbove.SortOrder - 1;
            priority.FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID;
            priority.Save();
            return true;
        }

        #endregion
    }
}
