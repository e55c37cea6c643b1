/*
 * Creates a user account for a new person on a farm by sending the grower ID, farm ID, email,
 * farmer flag and name to the server. It returns the server's result DTO, or null when the request
 * wrapper reports failure. The result carries separate flags for the different ways the outcome
 * can fall short of success.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class CreateFarmUserAccount2Request
{
    public static async Task<CreateFarmUserAccount2ResultDTO?> CreateFarmUserAccount2(this MELLAREXServerConnection serverConnection, Guid growerID, Guid farmID, string newUserEmail, bool isFarmer, string firstName, string lastName)
    {
        var request = new CreateFarmUserAccount2RequestDTO()
        {
            GrowerID = growerID,
            FarmID = farmID,
            NewUserEmail = newUserEmail,
            IsFarmer = isFarmer,
            FirstName = firstName,
            LastName = lastName,
        };

        var result = await serverConnection.SimpleServerRequest<CreateFarmUserAccount2RequestDTO, CreateFarmUserAccount2ResultDTO>(request).ConfigureAwait(false);

        // Null only means the call itself failed. A non-null DTO with Success false still needs
        // its UserAlreadyExists, InvalidUserName, NotAuthorized and MissingData flags read to
        // learn why.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class CreateFarmUserAccount2RequestDTO
{
    public Guid GrowerID { get; set; } = Guid.Empty;
    public Guid FarmID { get; set; } = Guid.Empty;
    public string NewUserEmail { get; set; } = "";
    public bool IsFarmer { get; set; } = false;

    public string FirstName { get; set; } = "";
    public string LastName { get; set; } = "";
}

public class CreateFarmUserAccount2ResultDTO
{
    public bool Errors { get; set; } = false;
    public bool Success { get; set; } = false;
    public bool UserAlreadyExists { get; set; } = false;
    public bool InvalidUserName { get; set; } = false;
    public bool NotAuthorized { get; set; } = false;
    public bool MissingData { get; set; } = false;

    public string ErrorMessage { get; set; } = "";
    public string Email { get; set; } = "";

    public Guid FarmContactID { get; set; } = Guid.Empty;
}
