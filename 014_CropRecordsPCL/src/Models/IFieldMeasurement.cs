/*
 * One measurement value and unit for a field. There is no row ID, so Load takes the field ID, the
 * timestamp and the measurement type together instead.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldMeasurement
    {
        bool ExistsInDatabase { get; set; }
        Guid FieldID { get; set; }
        DateTime MeasurementTimeStamp { get; set; }
        string MeasurementType { get; set; }
        string MeasurementUnit { get; set; }
        double MeasurementValue { get; set; }

        void ClearObject();

        void Delete();

        bool Load(Guid fieldID, DateTime measurementTimeStamp, string measurementType);

        bool Reload();

        void Save();
    }
}
