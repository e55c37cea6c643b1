/*
 * Holds the login objects that client device users are given: a login factory created with the
 * instance, and a launcher that stays null until something assigns it.
 */
using CropRecordsClientDB_Standard.Login;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using JaldaRen.Login;

namespace CropRecordsClientDB;

[SRDISingletonAsInterfaces]
public class ClientDeviceUserLoginSettings : IClientDeviceUserLoginSettings
{

    public IJalmeDorLoginLauncher JalmeDorLoginLauncher { get; set; }

    public IJalmeDorLoginFactory JalmeDorLoginFactory { get; set; } = new JalmeDorLoginFactory();


}
