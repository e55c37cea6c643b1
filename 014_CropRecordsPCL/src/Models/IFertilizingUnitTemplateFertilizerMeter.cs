/*
 * Links a fertilizing unit template to a fertilizer meter through Guid keys and carries an
 * Obsolete flag. IFertilizingUnit refers to this link by FertilizingUnitTemplateFertilizerMeterID.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilizingUnitTemplateFertilizerMeter
    {
        string Description { get; set; }
        Guid FertilizerMeterID { get; set; }
        Guid FertilizingUnitTemplateFertilizerMeterID { get; set; }
        Guid FertilizingUnitTemplateID { get; set; }
        bool Obsolete { get; set; }

        void Delete();

        void Delete(bool AddRevision);

        Guid RowID();

        void Save();
    }
}
