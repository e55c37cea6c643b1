/*
 * Carries the input for creating a user, with data-annotation rules on email, first name and last
 * name. The empty-string defaults fail those Required checks until real values are set.
 */
namespace CropRecordsPCL.Models;

using System.ComponentModel.DataAnnotations;

public class UserCreateRequestDTO
{
    [Required]
    [EmailAddress]
    public string Email { get; set; } = string.Empty;

    [Required(ErrorMessage = "First Name is required")]
    public string FirstName { get; set; } = string.Empty;
    
    [Required(ErrorMessage = "Last Name is required")]
    public string LastName { get; set; } = string.Empty;
    
    /// <summary>
    /// Has no validation attribute, so an empty timezone passes.
    /// </summary>
    public string Timezone { get; set; } = string.Empty;
}
