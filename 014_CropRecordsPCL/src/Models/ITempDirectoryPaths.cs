/*
 * Supplies two get-only temp directory paths, a general one and a daily one.
 */
namespace CropRecordsPCL.Models
{
	public interface ITempDirectoryPaths
	{
		FilePathApp TempDirectory { get; }
		FilePathApp TempDirectoryDaily { get; }
	}

}
