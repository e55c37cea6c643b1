/*
 * Result of adding a login configuration: only a success flag, held as a field.
 */
namespace CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser
{
    public class GeoprospectorsAddUserConfigResult
    {
        public bool Success;
    }
}
