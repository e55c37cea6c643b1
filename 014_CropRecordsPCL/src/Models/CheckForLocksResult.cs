/*
 * Holds the outcome of a lock check. ErrorCode starts as DirectoryNotFound until it is set.
 */
namespace CropRecordsPCL.Models;

public class CheckForLocksResult
{
	public bool LocksExist;
	public List<string> LockedFiles = new();
	public List<string> UnAuthorizedDirectories = new();

	public CheckForLocksError ErrorCode = CheckForLocksError.DirectoryNotFound;

	public string LocksStatusString()
	{
		var locksString = "";
		// LockedFiles must hold at least one entry whenever LocksExist is true. With two files the
		// result reads "first and 1 other".
		if (LocksExist)
		{
			locksString = LockedFiles[0];
			if (LockedFiles.Count == 2)
			{
				locksString += " and 1 other";
			}
			else if (LockedFiles.Count > 2)
			{
				locksString += $" and {LockedFiles.Count.ToString(System.Globalization.CultureInfo.InvariantCulture)} others";
			}
		}

		return locksString;
	}
}
