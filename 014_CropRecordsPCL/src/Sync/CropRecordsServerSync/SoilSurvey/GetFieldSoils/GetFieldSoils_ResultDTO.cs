/*
 * Result holding a field's soils plus a success flag.
 */
namespace CropRecordsPCL.Sync.CropRecordsServerSync.SoilSurvey.GetFieldSoils
{
    public class GetFieldSoils_ResultDTO
    {
        public bool Success { get; set; }
        public GetFieldSoils_DTO FieldSoils { get; set; } = new GetFieldSoils_DTO();
    }
}
