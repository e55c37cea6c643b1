/*
 * Result of deleting a login configuration, reduced to a success flag.
 */
namespace CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser
{
    public class GeoprospectorsDeleteUserConfigResult
    {
        public bool Success { get; set; }
    }
}
