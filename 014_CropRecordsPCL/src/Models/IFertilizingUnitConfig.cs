/*
 * Holds one named setup of a fertilizing unit, linked back to it by FertilizingUnitID, with two
 * parallel tank slots. Each tank names a blend, a fertilizer and a product, gives the product's
 * share as a double, and keeps its min and max as strings rather than numbers.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilizingUnitConfig
    {
        string Description { get; set; }
        Guid FertilizingUnitConfigID { get; set; }
        Guid FertilizingUnitID { get; set; }
        Guid Tank1BlendID { get; set; }
        Guid Tank1FertilizerID { get; set; }
        string Tank1Max { get; set; }
        string Tank1Min { get; set; }
        string Tank1Product { get; set; }
        double Tank1ProductPct { get; set; }
        Guid Tank2BlendID { get; set; }
        Guid Tank2FertilizerID { get; set; }
        string Tank2Max { get; set; }
        string Tank2Min { get; set; }
        string Tank2Product { get; set; }
        double Tank2ProductPct { get; set; }

        void Delete();

        void Delete(bool AddRevision);

        bool Reload();

        Guid RowID();

        void Save();
    }
}
