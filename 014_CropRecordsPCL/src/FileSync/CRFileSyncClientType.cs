/*
 * Sync client platforms; NotSet is last, so the default value is Windows.
 */
namespace CropRecordsPCL.FileSync
{
	public enum CRFileSyncClientType
	{
		Windows,
		iOS,
		Android,
		Windows64,
		WinUI,
		NotSet
	}
}
