
/*
 * Declares the stored data of a file reference: name, size, MD5 and SHA1 checksums, uploaded and
 * obsolete flags, and dates as long values.
 */
namespace CropRecordsPCL.Models;

public interface IFileReferenceProperties
{
   long FileDateChangedTicks { get; set; }
   long FileDateCreatedTicks { get; set; }
   string FileName { get; set; }
   Guid FileReferenceID { get; set; }
   long FileSize { get; set; }
   string Md5checksum { get; set; }
   bool Obsolete { get; set; }
   string SHA1checksum { get; set; }
   bool Uploaded { get; set; }
}
