/*
 * Carries a set of soil test property objects and error message strings; both start as empty
 * arrays, not null.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ValueObjects;
using System;

namespace CropRecordsPCL
{
    public class TelveVexMachineOutputsResultDto
    {
        public ISoilTestProperties[] Tests { get; set; } = Array.Empty<ISoilTestProperties>();
        public string[] Errors { get; set; } = Array.Empty<string>();
    }
}
