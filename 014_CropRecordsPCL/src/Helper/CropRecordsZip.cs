/*
 * Packs one file or a list of files into a new zip archive, storing each under its bare file name
 * at the archive root, and returns a FileInfo for the archive. When the destination already exists
 * nothing is written and null is returned.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace CropRecordsPCL.Helper
{
	public static class CropRecordsZip
	{
		public static FileInfo Zip(this FileInfo fileInfo, string destinationFileName)
		{
			FileInfo zipFile = null;

			if (!File.Exists(destinationFileName))
			{
				using (ZipArchive archive = System.IO.Compression.ZipFile.Open(destinationFileName, ZipArchiveMode.Create))
				{
					//Zip does not preserve empty directories
					ZipFileExtensions.CreateEntryFromFile(archive, fileInfo.FullName, fileInfo.Name);
				}

				// The FileInfo is made after the archive has been disposed, so the zip is complete
				// on disk by then.
				zipFile = new FileInfo(destinationFileName);
			}

			return zipFile;
		}

		public static FileInfo ZipFiles(List<FileInfo> files, string destinationFileName)
		{
			FileInfo zipFile = null;

			if (!File.Exists(destinationFileName))
			{

				// Unlike Zip, this method creates a missing parent folder, because ZipFile.Open in
				// Create mode cannot make folders.
				var directory = new FileInfo(destinationFileName).Directory.FullName;
				if (!Directory.Exists(directory))
				{
					Directory.CreateDirectory(directory);
				}

				using (ZipArchive archive = ZipFile.Open(destinationFileName, ZipArchiveMode.Create))
				{
					foreach (FileInfo file in files)
					{
						//Zip does not preserve empty directories
						ZipFileExtensions.CreateEntryFromFile(archive, file.FullName, file.Name);
					}
				}

				zipFile = new FileInfo(destinationFileName);
			}

			return zipFile;
		}
	}
}
