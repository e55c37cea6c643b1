/*
 * Pairs the login factory and launcher exposed through a device user's LoginSettings.
 */
namespace CropRecordsPCL.Models
{
    public interface IClientDeviceUserLoginSettings
    {
        IJalmeDorLoginFactory JalmeDorLoginFactory { get; set; }

        IJalmeDorLoginLauncher JalmeDorLoginLauncher { get; set; }
    }
}
