/*
 * Summarises one field's soil samples. The sample constructor wraps each sample with its history
 * and seeds sentinel values. It then folds every sample into three results: the latest status
 * date, the status with the lowest sortable value, and a combined nutrient state. Finally it turns
 * any leftover sentinels into Unknown and None.
 */
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;
using CropRecordsPCL.Models.SoilSamples.SoilSampleState;

namespace CropRecordsPCL.TelveVex.Data.DTO;

public class TelveVexFieldResultsStatusDto
{
#region Properties

    public Guid FieldID { get; set; } = Guid.Empty;
    public string FieldName { get; set; } = string.Empty;

    public DateTime LastUpdated { get; set; }
    public string SampleStatus { get; set; } = null!;

    public bool VariedSampleStatuses { get; set; }
    public bool VariedMachinesReported { get; set; }

    public ReportedNutrientStates ReportedNutrients { get; set; }

    public SoilSampleDto[] Samples { get; init; } = Array.Empty<SoilSampleDto>();

#endregion

    /// <summary>
    /// Newtonsoft creates instances through this empty constructor, so deserialization does not run
    /// the summarising constructor.
    /// </summary>
    [JsonConstructor]
    public TelveVexFieldResultsStatusDto()
    {
    }

    public TelveVexFieldResultsStatusDto(IEnumerable<ISoilSampleProperties> samples)
    {
        Samples = samples.Select(x => x.ToDto()).ToArray();

        var generic_samples = Samples.Select(s => new SoilSampleWithHistoryDto(s)).ToArray();

        LastUpdated            = DateTime.MinValue;
        ReportedNutrients      = ReportedNutrientStates.Uninitialized;
        SampleStatus           = "__uninitialized__";
        VariedMachinesReported = false;
        VariedSampleStatuses   = false;

        // With no samples the loop is skipped, leaving LastUpdated at DateTime.MinValue, the
        // status Unknown, the nutrients None and both varied flags false.
        foreach (var sample in generic_samples)
        {
            SetLasUpdated(sample);
            SetSampleStatus(sample);
            SetReportedNutrients(sample);
        }

        if (SampleStatus == "__uninitialized__")
        {
            SampleStatus = "Unknown";
        }

        if (ReportedNutrients == ReportedNutrientStates.Uninitialized)
        {
            ReportedNutrients = ReportedNutrientStates.None;
        }

        // These assignments replace whatever the per-sample helpers set for the two flags. Each
        // flag is true only when grouping yields more than one distinct key.
        VariedSampleStatuses = generic_samples.GroupBy(x => x.GetStateAsSortableValue()).Count() > 1;
        VariedMachinesReported = generic_samples.GroupBy(x => x.MachinesImported).Count() > 1;
    }

    private void SetLasUpdated(SoilSampleWithHistoryDto sample)
    {
        var updated = sample.GetMostRecentStatusDate();

        // A null date compares false here, so the value access below runs only when updated has a
        // value.
        if (updated > LastUpdated)
        {
            LastUpdated = updated!.Value;
        }
    }

    private void SetSampleStatus(SoilSampleWithHistoryDto sample)
    {
        string c_state = sample.GetState();
        int    c_value = sample.GetStateAsSortableValue();

        if (SampleStatus == "__uninitialized__")
        {
            SampleStatus = c_state;

            return;
        }

        if (SampleStatus == c_state) { return; }

        VariedSampleStatuses = true;

        var p_value = SwatConstants.TelveVexs.SampleStates.GetValue(SampleStatus);

        // The lower sortable value wins: with a current value of 3 and a sample value of 1, the
        // sample's state is taken. Matching names have already returned above.
        if (c_value < p_value)
        {
            SampleStatus = c_state;
        }
    }

    private void SetReportedNutrients(SoilSampleWithHistoryDto sample)
    {
        ReportedNutrientStates c_value = sample.GetReportedNutrientState();

        if (ReportedNutrients is ReportedNutrientStates.Uninitialized)
        {
            ReportedNutrients = c_value;

            return;
        }

        if (c_value == ReportedNutrients) { return; }

        ReportedNutrients      = ReportedNutrientStates.Partial;
        VariedMachinesReported = true;
    }
}
