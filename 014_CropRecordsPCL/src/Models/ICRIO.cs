/*
 * Groups the file, directory and path services behind a single entry point.
 */
namespace CropRecordsPCL.Models
{
    public interface ICRIO
    {
        ICRFileIO File { get; }

        ICRDirectoryIO Directory { get; }

        ICRPathIO Path { get; }
    }
}
