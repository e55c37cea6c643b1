/*
 * Holds a field's land location and map extent: a center point, a min/max latitude and longitude
 * box, address parts and a shape string. Besides loading by ID, it can be filled from a
 * System.Data DataRow.
 */
using System;
using System.Data;

namespace CropRecordsPCL.Models
{
    public interface IFieldLandLocation
    {
        double CenterLat { get; set; }
        double CenterLon { get; set; }
        string City { get; set; }
        string Country { get; set; }
        Guid FieldID { get; set; }
        Guid FieldLandLocationID { get; set; }
        string LandLocation { get; set; }
        double MaxLat { get; set; }
        double MaxLon { get; set; }
        double MinLat { get; set; }
        double MinLon { get; set; }
        string Shape { get; set; }
        string State { get; set; }

        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FieldLandLocationIDToLoad);

        bool LoadFromDataRow(DataRow dr1);

        Guid RowID();

        bool Save();
    }
}
