/*
 * Farm creation payload: the farm's stored properties plus a user account request.
 */
namespace CropRecordsPCL.Models
{
    public interface IFarmCreateDto : IFarmProperties
    {
        UserCreateRequestDTO UserAccountRequest { get; set; }
    }
}
