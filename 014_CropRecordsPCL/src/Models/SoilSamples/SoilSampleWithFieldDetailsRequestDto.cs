/*
 * Query filter for samples with field details. It holds a date range, optional state names and
 * farm IDs, and a query limit that defaults to zero.
 */
using CropRecordsPCL.Helper;
using System;

namespace CropRecordsPCL.Models.SoilSamples;

public class SoilSampleWithFieldDetailsRequestDto
{
    public DateRange Range { get; set; } = new DateRange();

    public string[]? SampleStates { get; set; }

    public Guid[]? Farms { get; set; }

    public int QueryLimit { get; set; } = 0;
}
