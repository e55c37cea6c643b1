/*
 * Declares lookups for a field's GK field and farm sync topics. Company, farm and the result may
 * each be null.
 */
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsPCL.Models
{
   public interface IFileSyncTopicLocator
   {
      Task<IFileSyncTopicBase?> GetGKFieldTopic(ICompany? company, IFarm? farm, IField field, bool mobile);

      Task<IFileSyncTopicBase?> GetGKFarmTopic(ICompany? company, IFarm? farm, IField field, bool mobile);
   }
}
