/*
 * Holds login launch inputs; the user name and ID default to empty, and RequireUserToPressSendOTP
 * to false.
 */
using System;

namespace CropRecordsPCL;

public class JalmeDorLoginLauncherArgs
{
    public IJalmeDorLogin JalmeDorLogin { get; set; }
    public string UserName { get; set; } = "";

    public Guid UserId { get; set; } = Guid.Empty;
    public bool RequireUserToPressSendOTP { get; set; } = false;
}
