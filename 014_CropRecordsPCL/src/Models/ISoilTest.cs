/*
 * Soil test data with a read-only ExistsInDatabase flag and bool-returning save, reload and delete
 * calls.
 */
namespace CropRecordsPCL.Models
{
    public interface ISoilTest : ISoilTestProperties
    {
        bool ExistsInDatabase { get; }

        bool Delete();
        bool Reload();
        bool Save();
    }
}
