/*
 * Summarises a farm across its field results. Both summaries are computed on the first call and
 * cached in private fields, so later changes to FieldResults are not reflected.
 */
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;
using CropRecordsPCL.Models.SoilSamples.SoilSampleState;

namespace CropRecordsPCL.TelveVex.Data.DTO;

public class TelveVexFarmResultStatusDto
{
#region Properties

    public Guid FarmID { get; set; } = Guid.Empty;
    public string FarmName { get; set; } = string.Empty;

    public TelveVexFarmResultSoilSamplerDto[] SoilSamplers { get; set; } = Array.Empty<TelveVexFarmResultSoilSamplerDto>();
    public TelveVexFieldResultsStatusDto[] FieldResults { get; set; } = Array.Empty<TelveVexFieldResultsStatusDto>();
#endregion
    /// <summary>
    /// Folds the fields' nutrient states: the first field sets the state, and any differing field
    /// makes it Partial and stops the loop. No fields gives None. For example, states A, A, B end
    /// as Partial at the third field.
    /// </summary>
    public ReportedNutrientStates GetReportedNutrientState()
    {
        if (_reportedNutrients != null)
        {
            return _reportedNutrients.Value;
        }

        _reportedNutrients = ReportedNutrientStates.Uninitialized;

        for (int i = 0; _reportedNutrients is not ReportedNutrientStates.Partial && i < FieldResults.Length; i++)
        {
            if (_reportedNutrients == ReportedNutrientStates.Uninitialized)
            {
                _reportedNutrients = FieldResults[i].ReportedNutrients;
            }
            else if (_reportedNutrients != FieldResults[i].ReportedNutrients)
            {
                _reportedNutrients = ReportedNutrientStates.Partial;
            }
        }

        if (_reportedNutrients == ReportedNutrientStates.Uninitialized)
        {
            // no samples
            _reportedNutrients = ReportedNutrientStates.None;
        }

        return _reportedNutrients.Value;
    }

    public string GetSampleStatus()
    {
        // Picks the status whose SwatConstants sort value is lowest, or Unknown when there are no
        // fields. ??= stores the result, so the sort runs only once.
        return _sampleStatus ??= FieldResults.OrderBy(x => SwatConstants.TelveVexs.SampleStates.GetValue(x.SampleStatus)).FirstOrDefault()?.SampleStatus ?? "Unknown";
    }

    public const  string                       Uninitialized = "__uninitialized__";
    private       string?                      _sampleStatus;
    private       ReportedNutrientStates?      _reportedNutrients;

}
