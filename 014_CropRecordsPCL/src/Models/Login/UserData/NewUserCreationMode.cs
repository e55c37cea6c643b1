using System.Diagnostics.CodeAnalysis;

namespace CropRecordsPCL.Models.Login.UserData;

/// <summary>
/// This enum determines how, or if, a new user entity is created when
/// saving the user.
/// </summary>
public enum NewUserCreationMode
{
    /// <summary>
    /// Only create a user in the database.
    /// </summary>
    DontCreateEntraUser,

    /// <summary>
    /// Create a new Entra user object, in addition to the database entity.
    /// </summary>
    CreateEntraUser,
}
