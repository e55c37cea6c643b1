/*
 * Event arguments that carry one client device user's ID, which stays Guid.Empty until the code
 * raising the event sets it.
 */
using System;
using CropRecordsCore;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB;

public class ClientDeviceUser_EventArgs : CR_EventArgs
{
    public Guid ClientDeviceUserID = Guid.Empty;

    public ClientDeviceUser_EventArgs()
	{
	}


}
