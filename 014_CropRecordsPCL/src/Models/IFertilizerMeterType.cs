/*
 * A meter type lookup entry with description, string minimum and maximum, obsolete flag and sort
 * order; Reload returns bool while Save and Delete return nothing.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilizerMeterType
    {
        string Description { get; set; }
        Guid FertilizerMeterTypeID { get; set; }
        string MeterMax { get; set; }
        string MeterMin { get; set; }
        string MeterType { get; set; }
        bool Obsolete { get; set; }
        long SortOrder { get; set; }
        void Delete();

        void Delete(bool AddRevision);
        bool Reload();
        Guid RowID();
        void Save();
    }
}
