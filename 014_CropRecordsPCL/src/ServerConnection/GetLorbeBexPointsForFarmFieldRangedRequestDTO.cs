/*
 * Holds farm, field, source and both date bounds as strings that default to empty, and the caller
 * fills Start and End from DateTime values.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class GetLorbeBexPointsForFarmFieldRangedRequestDTO
    {
        public string Farm { get; set; } = "";
        public string Field { get; set; } = "";
        public string Source { get; set; } = "";
        public string Start { get; set; } = "";
        public string End { get; set; } = "";
    }
}
