/*
 * Defines a reusable fertilizing unit template by manufacturer, meter type and model, with save
 * and delete but no reload.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilizingUnitTemplate
    {
        Guid FertilizingUnitTemplateID { get; set; }
        string Manufacturer { get; set; }
        string MeterType { get; set; }
        string Model { get; set; }

        void Delete();

        void Delete(bool AddRevision);

        Guid RowID();

        void Save();
    }
}
