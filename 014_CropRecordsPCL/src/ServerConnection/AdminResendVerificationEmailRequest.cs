/*
 * Asks the server to resend the verification email for a user, sending both the user ID and the
 * email address. It returns the server's result, or null when the request fails. The result
 * carries only a Success flag, so a non-null result with Success false is a server-side outcome,
 * distinct from a failed request.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminResendVerificationEmailRequest
    {
        public static async Task<AdminResendVerificationEmailResultDTO?> AdminResendVerificationEmail(
            this MELLAREXServerConnection serverConnection, 
            Guid userId, 
            string email)
        {
            AdminResendVerificationEmailRequestDTO requestDTO = new()
            {
                UserId = userId,
                Email = email
            };

            var result = await serverConnection.SimpleServerRequest<AdminResendVerificationEmailRequestDTO, AdminResendVerificationEmailResultDTO>(requestDTO).ConfigureAwait(false);
            return result.Success ? result.Result : null;
        }
    }

    public class AdminResendVerificationEmailRequestDTO
    {
        public Guid UserId { get; set; }
        public string Email { get; set; } = "";
    }

    public class AdminResendVerificationEmailResultDTO
    {
        public bool Success { get; set; }
    }
}
