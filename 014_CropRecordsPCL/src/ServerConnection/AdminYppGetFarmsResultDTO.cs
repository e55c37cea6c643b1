/*
 * Defines the empty farm-list request, and a result listing farms by ID and name, with the list,
 * ID and name defaulting to empty values.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminYppGetFarmsRequestDTO
    {
    }

    public class AdminYppGetFarmsResultDTO
    {
        public List<AdminYppGetFarmsResultFarmDTO> Farms { get; set; } = new List<AdminYppGetFarmsResultFarmDTO>();

    }

    public class AdminYppGetFarmsResultFarmDTO
    {
        public Guid FarmID { get; set; } = Guid.Empty;
        public string FarmName { get; set; } = "";

    }
}
