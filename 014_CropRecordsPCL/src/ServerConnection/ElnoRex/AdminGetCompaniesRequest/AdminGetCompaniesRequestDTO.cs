/*
 * Empty request body sent by the company-list extension; it has no fields.
 */
namespace CropRecordsPCL.ServerConnection.ElnoRex.AdminGetCompaniesRequest
{
    public class AdminGetCompaniesRequestDto
    {
    }
}
