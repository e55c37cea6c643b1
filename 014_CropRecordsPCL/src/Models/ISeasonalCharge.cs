/*
 * A seasonal charge tied to a company, farm, field, crop planting, work order, grower and creating
 * contact. It holds a season, type, description, details and JSON text, with a NotChargeable flag
 * and a tick-based timestamp.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ISeasonalCharge
    {
        Guid CompanyID { get; set; }
        Guid CreatedByContactID { get; set; }
        Guid CropPlantingID { get; set; }
        Guid FarmID { get; set; }
        Guid FieldID { get; set; }
        Guid FieldWorkOrderID { get; set; }
        Guid GrowerID { get; set; }
        bool NotChargeable { get; set; }
        string Season { get; set; }
        string SeasonalChargeDescription { get; set; }
        string SeasonalChargeDetails { get; set; }
        Guid SeasonalChargeID { get; set; }
        string SeasonalChargeJson { get; set; }
        string SeasonalChargeType { get; set; }
        long TimeStampTicks { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid seasonalChargeIDToLoad);
        /// <summary>
        /// This call returns void, unlike Load and Reload, so it reports no success.
        /// </summary>
        void LoadFromDataRow(System.Data.DataRow dr1);
        bool Reload();
        Guid RowID();
        void Save();
    }
}
