/*
 * Result holding the point list, which starts empty.
 */
namespace CropRecordsPCL.Sync.LorbeBex.GetLorbebexPoints
{
    public class GetLorbebexPoints_Result
    {
        public bool Success { get; set; }
        public List<GetLorbebexPoints_DTO> LorbebexPoints { get; set; } = new List<GetLorbebexPoints_DTO>();
    }
}
