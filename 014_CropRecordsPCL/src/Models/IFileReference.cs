/*
 * Declares a file reference with persistence, access to its file instances (optionally only
 * completed ones) and ways to reach the file on disk. Both copy overloads and GetPathOnDisk return
 * nullable paths, so callers must check for null.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
   public interface IFileReference : IFileReferenceProperties
   {
      DateTime FileDateCreated { get; set; }
      DateTime FileDateChanged { get; set; }
      string FileDateChangedString { get; }
      string FileDateCreatedString { get; }

      bool Delete();

      bool Save();

      bool ExistsInDatabase { get; set; }

      List<IFileInstance> IFileInstances(bool OnlyCompleted);

      string? CopyToTemporaryFile();

      string? CopyToTemporaryFile(string tempDirectoryPath);

      string? GetPathOnDisk();
   }
}
