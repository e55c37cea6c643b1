/*
 * Request that names the field whose soils are wanted.
 */
using System;

namespace CropRecordsPCL.Sync.CropRecordsServerSync.SoilSurvey.GetFieldSoils
{
    public class GetFieldSoils_RequestDTO
    {
        public Guid FieldID { get; set; } = Guid.Empty;
    }
}
