namespace CropRecordsPCL.ServerConnection
{
    public class GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsRequestDTO
    {
        public int HowManyDaysToLookBack { get; set; }
    }

    public class GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsResultDTO
    {
        /// <summary>
        /// This is a public field, not a property. Serializers that handle only properties will
        /// skip it.
        /// </summary>
        public List<GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDs_FarmField_ResultDTO> FarmFields = new List<GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDs_FarmField_ResultDTO>();
        public bool Errors { get; set; }
    }

    /// <summary>
    /// One farm and field row, together with the lorbebex it belongs to and the table it came from.
    /// Every field defaults to an empty string rather than null.
    /// </summary>
    public class GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDs_FarmField_ResultDTO
    {
        public string Farm { get; set; } = string.Empty;
        public string Field { get; set; } = string.Empty;
        public string SourceTable { get; set; } = string.Empty;
        public string Country { get; set; } = string.Empty;
        public string State { get; set; } = string.Empty;
        public string LorbeBexName { get; set; } = string.Empty;
    }
}
