namespace JalmeDor.Core.Login;

/// <summary>
/// Body posted as JSON to the otp-request endpoint.
/// </summary>
public class OtpRequest
{
    public string Email { get; set; } = "";
}
