/*
 * Declares lookups for a field's yield map grid paths and its yield folder path for one crop year.
 */
using OneOf;

namespace CropRecordsPCL.Models
{
   public interface IFieldYieldMapLocator
   {
      Task<FilePathApp> FindYieldMapGrdOnDisk(IField field, int cropYear);
      Task<List<FilePathApp>> FindAllYieldMapsGrdOnDiskForYear(IField field, int cropYear);
      Task<FilePathApp> GetYieldFolderPath(IField field, int cropYear);
   }
}
