/*
 * Request DTO for the admin connected-LorbeBexes call; it carries no fields.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetLorbeBexesConnectedRequestDTO
    {
        public AdminGetLorbeBexesConnectedRequestDTO()
        {
        }
    }
}
