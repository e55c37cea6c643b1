/*
 * Bundles the inputs for a token request; unset values fall back to an empty user name, an empty
 * user ID, no cancellation and the mode RequestTokenAndAutomaticallySendOTP.
 */
using System;
using System.Threading;
using CropRecordsPCL.Models;

namespace CropRecordsPCL;

public class GetTokenArgs
{
    public string UserName { get; set; } = "";
    public IParentWindowLocator ParentWindowLocator { get; set; }
    public IClientDeviceUser ClientDeviceUser { get; set; }
    public Guid UserID { get; set; } = Guid.Empty;
    public CancellationToken CancellationToken { get; set; } = CancellationToken.None;
    public bool ForceRelogin { get; set; }
    public GetTokenArgsMode Mode { get; set; } = GetTokenArgsMode.RequestTokenAndAutomaticallySendOTP;
}
