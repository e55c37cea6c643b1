/*
 * Holds the in-memory models behind a fertility plan grid: one FertilityPlanCropPlantingRow per
 * crop planting, with one FertilityPlanCropPlantingBlendStruct cell for each plan column. Columns
 * are described by FertilityPlanBlendID_FertilizerID_ApplicationPeriod entries, and each row's
 * BlendStructs list is built parallel to that column list, so index i in both refers to the same
 * column. Reload on a row or a cell refills values from the database through the model
 * constructors and FertilityPlanCropPlanting_Manager. The file also has a field-name comparer
 * class used when sorting plantings, and an event-args class that carries a plan id, a farm id and
 * a deleted flag.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Column key taken from a plan blend. A blend column is identified by BlendID, and a
    /// fertilizer column by FertilizerID together with ApplicationPeriod.
    /// </summary>
    public class FertilityPlanBlendID_FertilizerID_ApplicationPeriod
    {
        public Guid BlendID = System.Guid.Empty;
        public Blend? Blend;
        public Guid FertilizerID = System.Guid.Empty;
        public Fertilizer? Fertilizer;
        public string ApplicationPeriod = "";

        /// <summary>
        /// The ids and the period are copied when the object is built, so later edits to the plan
        /// blend do not change this column key.
        /// </summary>
        public FertilityPlanBlendID_FertilizerID_ApplicationPeriod(FertilityPlanBlend fertilityPlanBlend)
        {
            this.BlendID = fertilityPlanBlend.BlendID;
            this.Blend = fertilityPlanBlend.Blend;
            this.FertilizerID = fertilityPlanBlend.FertilizerID;
            this.Fertilizer = fertilityPlanBlend.Fertilizer;
            this.ApplicationPeriod = fertilityPlanBlend.ApplicationPeriod;
        }
    }

    /// <summary>
    /// One grid cell. The constructor's defaults (empty ids, rate 0, period "") mean the planting
    /// has no association for that column yet.
    /// </summary>
    public class FertilityPlanCropPlantingBlendStruct
    {
        public Guid FertilityPlanCropPlantingBlendID { get; set; }
        public Guid FertilityPlanCropPlantingID { get; set; }
        public double Rate { get; set; }
        public Guid BlendID { get; set; }
        public Blend? Blend { get; set; }
        public Guid FertilizerID { get; set; }
        public Fertilizer? Fertilizer { get; set; }
        public string ApplicationPeriod { get; set; }

        public FertilityPlanCropPlantingBlendStruct()
        {
            this.FertilityPlanCropPlantingBlendID = System.Guid.Empty;
            this.FertilityPlanCropPlantingID = System.Guid.Empty;
            this.Rate = 0;
            this.BlendID = System.Guid.Empty;
            this.Blend = null;
            this.FertilizerID = System.Guid.Empty;
            this.Fertilizer = null;
            this.ApplicationPeriod = "";
        }

        /// <summary>
        /// Re-reads the association by FertilityPlanCropPlantingBlendID, so that id must be set
        /// first. Rate and ApplicationPeriod are always overwritten. Only one id pair is refreshed,
        /// with the blend taking precedence; for example, a record with a BlendID leaves this
        /// cell's FertilizerID and Fertilizer as they were.
        /// </summary>
        public void Reload(DBInfo dbinfo)
        {
            var fpcpb = new FertilityPlanCropPlantingBlend(dbinfo, this.FertilityPlanCropPlantingBlendID);

            this.Rate = fpcpb.Rate;
            this.ApplicationPeriod = fpcpb.ApplicationPeriod;
            if (fpcpb.BlendID != Guid.Empty)
            {
                this.BlendID = fpcpb.BlendID;
                this.Blend = fpcpb.Blend;
            }
            else if (fpcpb.FertilizerID != Guid.Empty)
            {
                this.FertilizerID = fpcpb.FertilizerID;
                this.Fertilizer = fpcpb.Fertilizer;
            }
        }
    }

    public class FertilityPlanCropPlantingRow
    {
       /// <summary>
       /// Kept so that Reload can query the database later without being given connection details.
       /// </summary>
       public DBInfo DBInfo;

        public Guid CropPlantingID { get; set; }
        public string FieldName { get; set; }
        public double Acres { get; set; }
        public string AcresUnit { get; set; } = "";
        public string PlantingDescription { get; set; }
        public int CropYear { get; set; }
        public int LastCropYear { get; set; }
        public string Crop { get; set; }
        public string LastCrop { get; set; }
        public Guid FertilityPlanCropPlantingID { get; set; }
        public List<FertilityPlanCropPlantingBlendStruct> BlendStructs { get; set; }
        public long SortOrder { get; set; }

        /// <summary>
        /// Builds one cell per column in column-list order, copying the column identity into each
        /// cell so that even empty cells know which blend or fertilizer they stand for. The
        /// planting details start blank and are filled by an object initializer or by Reload.
        /// </summary>
        public FertilityPlanCropPlantingRow(DBInfo dbinfo, List<FertilityPlanBlendID_FertilizerID_ApplicationPeriod> fertilityplanblendids, Guid FertilityPlanCropPlantingID)
        {
            this.DBInfo = dbinfo;

            int count = fertilityplanblendids.Count();
            this.BlendStructs = new List<FertilityPlanCropPlantingBlendStruct>();
            for (int i = 0; i < count; i++)
            {
                var blendstruct = new FertilityPlanCropPlantingBlendStruct();

                blendstruct.FertilityPlanCropPlantingID = FertilityPlanCropPlantingID;
                blendstruct.BlendID = fertilityplanblendids[i].BlendID;
                blendstruct.Blend = fertilityplanblendids[i].Blend;
                blendstruct.FertilizerID = fertilityplanblendids[i].FertilizerID;
                blendstruct.Fertilizer = fertilityplanblendids[i].Fertilizer;
                blendstruct.ApplicationPeriod = fertilityplanblendids[i].ApplicationPeriod;
                this.BlendStructs.Add(blendstruct);
            }
            this.FertilityPlanCropPlantingID = FertilityPlanCropPlantingID;
            this.CropPlantingID = System.Guid.Empty;
            this.FieldName = "";
            this.Acres = 0;
            this.AcresUnit = "";
            this.PlantingDescription = "";
            this.CropYear = 0;
            this.LastCropYear = 0;
            this.Crop = "";
            this.LastCrop = "";
            this.SortOrder = 0;
        }

        /// <summary>
        /// The column list must have the same entries in the same order as the one given to the
        /// constructor, because its positions are used directly as BlendStructs indexes. Details
        /// come from the plan planting, its plan, its crop planting and that planting's field.
        /// </summary>
        public void Reload(List <FertilityPlanBlendID_FertilizerID_ApplicationPeriod> fertilityplanblendids)
        {
            var fpcp = new FertilityPlanCropPlanting(this.DBInfo, this.FertilityPlanCropPlantingID);
            var fp = fpcp.FertilityPlan;
            var cp = new CropPlanting(this.DBInfo, fpcp.CropPlantingID);
            var fd = cp.Field;

            this.CropPlantingID = fpcp.CropPlantingID;
            this.FertilityPlanCropPlantingID = fpcp.FertilityPlanCropPlantingID;
            this.CropYear = fp.CropYear;
            // The previous year is one less than the plan's year; for example, plan year Y gives
            // Y−1. The same value is used to look up LastCrop below.
            this.LastCropYear = fp.CropYear - 1;
            this.Acres = cp.Acres;
            this.AcresUnit = fd.AcresUnit;
            this.PlantingDescription = cp.PlantingDescription;
            this.FieldName = fd.FieldName;
            this.SortOrder = fpcp.SortOrder;
            this.Crop = cp.CropsAndVarietiesPlantedString();
            this.LastCrop = FieldManager.CropDescriptionForYear(fd, fp.CropYear - 1);

            // Each stored association is matched to a column by the same rules used when the rows
            // are built, and the matching cell is then overwritten in full.
            var fpcpbs = FertilityPlanCropPlanting_Manager.FertilityPlanCropPlantingBlends(fpcp);
            foreach (var fpcpb in fpcpbs)
            {
                // Blend associations go to the first column with an equal BlendID. An association
                // whose blend has no column is ignored.
                if (fpcpb.BlendID != Guid.Empty)
                {
                    var item = fertilityplanblendids.FirstOrDefault(t => t.BlendID == fpcpb.BlendID);
                    if (item != null)
                    {
                        var i = fertilityplanblendids.IndexOf(item);
                        BlendStructs[i].Rate = fpcpb.Rate;
                        BlendStructs[i].FertilityPlanCropPlantingBlendID = fpcpb.FertilityPlanCropPlantingBlendID;
                        BlendStructs[i].FertilityPlanCropPlantingID = this.FertilityPlanCropPlantingID;
                        BlendStructs[i].BlendID = fpcpb.BlendID;
                        BlendStructs[i].Blend = fpcpb.Blend;
                        BlendStructs[i].FertilizerID = fpcpb.FertilizerID;
                        BlendStructs[i].Fertilizer = fpcpb.Fertilizer;
                        BlendStructs[i].ApplicationPeriod = fpcpb.ApplicationPeriod;
                    }
                }

                // Checked independently of the blend case, so a record carrying both ids can fill
                // two cells. The column must match both FertilizerID and ApplicationPeriod.
                if (fpcpb.FertilizerID != Guid.Empty)
                {
                    var item = fertilityplanblendids.FirstOrDefault(t => t.FertilizerID == fpcpb.FertilizerID && t.ApplicationPeriod == fpcpb.ApplicationPeriod);
                    if (item != null)
                    {
                        var i = fertilityplanblendids.IndexOf(item);
                        BlendStructs[i].Rate = fpcpb.Rate;
                        BlendStructs[i].FertilityPlanCropPlantingBlendID = fpcpb.FertilityPlanCropPlantingBlendID;
                        BlendStructs[i].FertilityPlanCropPlantingID = this.FertilityPlanCropPlantingID;
                        BlendStructs[i].BlendID = fpcpb.BlendID;
                        BlendStructs[i].Blend = fpcpb.Blend;
                        BlendStructs[i].FertilizerID = fpcpb.FertilizerID;
                        BlendStructs[i].Fertilizer = fpcpb.Fertilizer;
                        BlendStructs[i].ApplicationPeriod = fpcpb.ApplicationPeriod;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sorting helper used by SortReportByFieldName. CompareTo compares only FieldName through
    /// StringLogicalComparer; SortOrder plays no part in the ordering.
    /// </summary>
    class FertilityPlanCropPlantingTemp : IComparable<FertilityPlanCropPlantingTemp>
    {
        public string FieldName { get; set; }
        public Guid FertilityPlanCropPlantingID { get; set; }
        public long SortOrder { get; set; }
        public FertilityPlanCropPlanting FertilityPlanCropPlanting { get; set; }

        public FertilityPlanCropPlantingTemp()
        {
            FieldName = "";
            FertilityPlanCropPlantingID = System.Guid.Empty;
            SortOrder = 0;
        }

        public int CompareTo(FertilityPlanCropPlantingTemp item2)
        {
            return StringLogicalComparer.Compare(this.FieldName, item2.FieldName);
        }
    }

    /// <summary>
    /// Event data for plan changes: the plan and farm ids, and whether the plan was deleted.
    /// </summary>
    public class FertilityPlan_EventArgs : CR_EventArgs
    {
        public bool Deleted = false;
        public Guid FertilityPlanID = System.Guid.Empty;
        public Guid FarmID = System.Guid.Empty;

        public FertilityPlan_EventArgs() : base()
        {
        }
    }

}
