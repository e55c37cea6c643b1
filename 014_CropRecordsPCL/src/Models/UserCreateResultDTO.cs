/*
 * Reports the outcome of a user creation, with an optional error and contact.
 */
namespace CropRecordsPCL.Models;

public class UserCreateResultDTO
{
    public bool Success { get; set; }

    public string? Error { get; set; }

    public IContactProperties? Contact { get; set; }
}
