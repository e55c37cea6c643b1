/*
 * Extends the planting-variety properties with planting and variety navigation, a combined display
 * string, persistence calls and a yield lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace CropRecordsPCL.Models
{
    public interface ICropPlantingVariety : ICropPlantingVarietyProperties
    {
        ICropPlanting ICropPlanting { get; set; }
        ICropVariety ICropVariety { get; set; }
        string CropAndVarietyPlantedString { get; }

        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid CropPlantingVarietyIDToLoad);
        /// <summary>
        /// This call fills the record from an ADO.NET DataRow, as an alternative to the Guid-keyed
        /// Load.
        /// </summary>
        void LoadFromDataRow(System.Data.DataRow dr1);
        System.Guid RowID();
        void Save();
        List<ICropPlantingYield> ICropPlantingYields();
    }
}
