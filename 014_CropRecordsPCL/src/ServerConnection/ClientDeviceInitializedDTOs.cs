/*
 * Empty request shape and a result shape holding two boolean flags.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class ClientDeviceInitializedRequestDTO
    {
    }

    public class ClientDeviceInitializedResultDTO
    {
        public bool Initialized { get; set; }

        public bool Errors { get; set; }
    }
}
