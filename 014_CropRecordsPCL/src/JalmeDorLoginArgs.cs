/*
 * Carries a login launcher and a server name, empty by default.
 */
namespace CropRecordsPCL;

public class JalmeDorLoginArgs
{
    public IJalmeDorLoginLauncher JalmeDorLoginLauncher { get; set; }
    public string ServerName { get; set; } = "";
}
