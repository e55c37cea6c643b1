/*
 * Carries one soil sample's identifiers, lab and batch details, and status counters as plain
 * settable properties that satisfy ISoilSampleProperties. Date values are kept as long tick counts
 * rather than DateTime.
 */
using System;

namespace CropRecordsPCL.Models.SoilSamples;

public class SoilSampleDto : ISoilSampleProperties
{
    /// <summary>
    /// Obsolete in favour of RedoMachines, which holds an int count rather than a true/false flag.
    /// </summary>
    [Obsolete("Use RedoMachines instead")]
    public bool RequiresRedo { get; set; }
    public Guid SoilSampleID { get; set; }
    public Guid FieldWorkOrderSoilTestID { get; set; }
    public Guid FieldOperationID { get; set; }
    public Guid CompanyID { get; set; }
    public Guid FarmID { get; set; }
    public Guid FieldID { get; set; }
    public Guid CropPlantingID { get; set; }
    public Guid SoilTestSampleNameID { get; set; }
    public string SampleName { get; set; }
    public string Depth { get; set; }
    public int Priority { get; set; }
    public string Notes { get; set; }
    public string Lab { get; set; }
    /// <summary>
    /// Tick counts default to zero when no date has been set.
    /// </summary>
    public long SampledDateTicks { get; set; }
    public long ReceivedByLabTicks { get; set; }
    public long ImportedDateTicks { get; set; }
    public Guid SoilTestID { get; set; }
    public string Package { get; set; }
    public string InvoicePackage { get; set; }
    public string BatchID { get; set; }
    public int BatchSampleNumber { get; set; }
    public string StatusHistory { get; set; }
    public int MachinesImported { get; set; }
    public int RedoMachines { get; set; }
    public long PreparedByLabTicks { get; set; }
}
