/*
 * A fertilizer meter described by manufacturer, model and type, with minimum and maximum settings
 * kept as strings and an obsolete flag.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilizerMeter
    {
        Guid FertilizerMeterID { get; set; }
        string Manufacturer { get; set; }
        string MeterMax { get; set; }
        string MeterMin { get; set; }
        string MeterType { get; set; }
        string Model { get; set; }
        bool Obsolete { get; set; }
        void Delete();

        void Delete(bool AddRevision);

        Guid RowID();
        void Save();
    }
}
