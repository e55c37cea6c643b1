/*
 * Performs one asynchronous login from args and returns a bool.
 */
namespace CropRecordsPCL;

public interface IJalmeDorLoginLauncher
{
    Task<bool> Login(JalmeDorLoginLauncherArgs args);
}
