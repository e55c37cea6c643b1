/*
 * A soil sample record linking a work-order soil test, field operation, company, farm, field,
 * planting, sample name and soil test, with depth, priority, notes, lab, package and batch
 * details, a status history string, and sampled, received, imported and prepared times as long
 * ticks.
 */
using System;

namespace CropRecordsPCL.Models.SoilSamples
{
    public interface ISoilSampleProperties
    {
        Guid SoilSampleID { get; set; }
        Guid FieldWorkOrderSoilTestID { get; set; }
        Guid FieldOperationID { get; set; }
        Guid CompanyID { get; set; }
        Guid FarmID { get; set; }
        Guid FieldID { get; set; }
        Guid CropPlantingID { get; set; }
        Guid SoilTestSampleNameID { get; set; }
        string SampleName { get; set; }
        string Depth { get; set; }
        int Priority { get; set; }
        string Notes { get; set; }
        string Lab { get; set; }
        long SampledDateTicks { get; set; }
        long ReceivedByLabTicks { get; set; }
        long ImportedDateTicks { get; set; }
        Guid SoilTestID { get; set; }
        string Package { get; set; }
        string InvoicePackage { get; set; }
        string BatchID { get; set; }
        /// <summary>
        /// BatchSampleNumber pairs with the string BatchID, which GetTelveVexSamplesByBatch on the
        /// async repository takes as its key.
        /// </summary>
        int BatchSampleNumber { get; set; }
        string StatusHistory { get; set; }

        /// <summary>
        /// RequiresRedo is obsolete in favour of the int RedoMachines, which sits beside
        /// MachinesImported.
        /// </summary>
        [Obsolete("Use RedoMachines instead.")]
        bool RequiresRedo { get; set; }

        int MachinesImported { get; set; }
        int RedoMachines { get; set; }
        long PreparedByLabTicks { get; set; }
    }
}
