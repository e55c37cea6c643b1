/*
 * Describes a rate for an additive: a numeric Rate with its herbicide rate unit and formulation,
 * keyed by its own ID and the additive's ID, with load, save and delete.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAdditiveRate
    {

        Guid AdditiveID { get; set; }
        Guid AdditiveRateID { get; set; }
        string Description { get; set; }
        string Formulation { get; set; }
        string HerbicideRateUnit { get; set; }
        Double Rate { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        bool Load(Guid AdditiveRateIDToLoad);
        Guid RowID();
        void Save();
    }
}
