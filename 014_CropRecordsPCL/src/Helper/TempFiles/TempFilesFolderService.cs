/*
 * Returns a new DisposableTempFilesFolder on each call, so callers never share an instance.
 */
namespace CropRecordsPCL.Helper.TempFiles;

[SRDITransientAsInterfaces]
public class TempFilesFolderService : ITempFilesFolderService
{
	public DisposableTempFilesFolder CreateTempFilesFolder()
	{
		return new DisposableTempFilesFolder();
	}
}
