/*
 * Declares lookups that find a field's Swat map files, either as paths on disk or as file sync
 * topic history, mostly keyed by company, farm, field and a mobile flag. Only the on-disk grid
 * lookup promises a non-null path; the other path lookups allow null.
 */
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsPCL.Models
{
   public interface IFieldSwatMapLocator
   {
      Task<FilePathApp> FindSwatMapGrdOnDisk(IField field);

      Task<string?> FindSwatMapKmzFileName(ICompany company, IFarm farm, IField field, bool mobile);

      Task<FilePathApp?> FindSwatMapGrd(ICompany company, IFarm farm, IField field, bool mobile);

      Task<IFileSyncTopicHistoryBase?> FindSwatMapGridFileSyncTopicHistoryAnyWayPossible(ICompany company, IFarm farm,
         IField field,
         bool mobile);

      Task<IFileSyncTopicHistoryBase?> FindSwatMapKmzFileSyncTopicHistory(ICompany company, IFarm farm, IField field,
         bool mobile, bool includeSingleKmzInMobileAppFolder = false);

      /// <summary>
      /// gkFieldTopic cannot be null here, but IFileSyncTopicLocator.GetGKFieldTopic returns a
      /// nullable topic, so a caller that passes one to the other must handle null first.
      /// </summary>
      Task<GrdFileFileSyncTopicHistoryBundle> FindSwatMapGrdFileSyncTopicHistoryBundle(ICompany company, IFarm farm,
         IField field, bool mobile, bool includeSingleKmzInMobileAppFolder, IFileSyncTopicBase gkFieldTopic);

      /// <summary>
      /// This is listed as a FieldSwatMapLocator but it also finds Vegetation Coverage maps
      /// </summary>
      Task<FilePathApp?> FindVegetationCoverageMapKmZOnDisk(IField field, string mapEndDate, string mapStartDate);

      /// <summary>
      /// End date comes before start date here, as in the vegetation lookup above. The weed and
      /// plants-per-acre lookups take them the other way round, so positional arguments must follow
      /// each signature.
      /// </summary>
      Task<FilePathApp?> FindCropCoverageMapKmZOnDisk(IField field, string mapEndDate, string mapStartDate,
         string detectionType);

      Task<FilePathApp?> FindWeedCoverageMapKmZOnDisk(IField field, string mapStartDate, string mapEndDate,
         string detectionType);

      Task<FilePathApp?> FindPlantsPerAcreMapKmZOnDisk(IField field, string mapStartDate, string mapEndDate);
   }
}
