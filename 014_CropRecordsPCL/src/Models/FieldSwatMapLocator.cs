/*
 * Works out which SWAT map files belong to a field, using two sources: the sync history of the
 * field's GK field topic and the files actually present under that topic's folder on disk. The KMZ
 * name comes from a work-order adapter. The grid (.grd), .gdw and .COL_TAB paths under ZoneMaps
 * are derived from that name, and each one is looked up in the topic repository. When the adapter
 * has no map, fallbacks look for a lone SWAT KMZ under MobileApp or a lone "S " bitmap at the
 * topic root. A second group of methods scans MobileApp/ElnoRex/<year> on disk for vegetation,
 * crop, weed and plants-per-acre KMZs that match a map end date. No state is kept between calls
 * apart from the injected services.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsCore.FieldWorkOrder.Adapter;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using IServiceProvider = System.IServiceProvider;

namespace CropRecordsPCL.Models{
   [SRDISingletonAsInterfaces]
   public class FieldSwatMapLocator : IFieldSwatMapLocator
   {
      /// <summary>
      /// Supplies the GK field topic for a company, farm and field; most lookups start here and
      /// return null when no topic comes back.
      /// </summary>
      private readonly IFileSyncTopicLocator _fileSyncTopicLocator;
      /// <summary>
      /// File-system abstraction used for path joins, extension checks and directory listings; the
      /// on-disk searches list the topic folder through it.
      /// </summary>
      private readonly ICRIO _iCRIO;
      private readonly Microsoft.Extensions.Logging.ILogger<FieldSwatMapLocator> _logger;
      private readonly IFieldRepository _fieldRepository;
      /// <summary>
      /// Used only to resolve the swat map adapter inside FindSwatMapKmzFileName.
      /// </summary>
      private readonly IServiceProvider _serviceProvider;
      /// <summary>
      /// Reads sync history records by topic, by exact file path or by subfolder; all history-based
      /// lookups go through it.
      /// </summary>
      private readonly IFileSyncTopicBaseRepository _fileSyncTopicBaseRepository;
      public FieldSwatMapLocator(IFileSyncTopicLocator fileSyncTopicLocator, ICRIO crio, Microsoft.Extensions.Logging.ILogger<FieldSwatMapLocator> logger, IFieldRepository fieldRepository, IServiceProvider serviceProvider, IFileSyncTopicBaseRepository fileSyncTopicBaseRepository)
      {
         _fileSyncTopicLocator = fileSyncTopicLocator;
         _iCRIO = crio;
         _logger = logger;
         _fieldRepository = fieldRepository;
         _serviceProvider = serviceProvider;
         _fileSyncTopicBaseRepository = fileSyncTopicBaseRepository;
      }
      /// <summary>
      /// Company, farm and mobile are ignored: the name comes only from the adapter's SelectedMap
      /// after SetField. An empty string is turned into null, so callers need to test for null
      /// alone.
      /// </summary>
      public Task<string> FindSwatMapKmzFileName(ICompany company, IFarm farm, IField field, bool mobile)
      {
         var adap = _serviceProvider.GetRequiredService<IFieldWorkOrder_SwatMapSelectedAdapter>();
         adap.SetField(field);
         var map = adap.SelectedMap;
         return Task.FromResult(map != "" ? map : null);
      }

      /// <summary>
      /// Looks up the adapter's KMZ as MobileApp\&lt;name&gt; in the field topic's history. With no
      /// adapter name, the single-KMZ directory search runs only when
      /// includeSingleKmzInMobileAppFolder is true; otherwise the result is null.
      /// </summary>
      public async Task<IFileSyncTopicHistoryBase> FindSwatMapKmzFileSyncTopicHistory(ICompany company, IFarm farm, IField field, bool mobile, bool includeSingleKmzInMobileAppFolder = false)
      {
         var swatMapFileName = await FindSwatMapKmzFileName(company, farm, field, mobile).ConfigureAwait(false);
         if (!string.IsNullOrEmpty(swatMapFileName))
         {
            var path1 = _iCRIO.Path.Combine(new FilePathApp("MobileApp"), new FilePathApp(swatMapFileName));
            return await GetFileSyncTopicHistoryForFieldForPath(company, farm, field, mobile, path1).ConfigureAwait(false);
         }
         if (!includeSingleKmzInMobileAppFolder)
         {
            return null;
         }
         return await FindSwatMapKMZFileSyncTopicHistoryByLookingForASingleSwatMapKMZInTheMobileAppDirectory(company, farm, field, mobile).ConfigureAwait(false);
      }
      /// <summary>
      /// Builds the .grd/.gdw/.COL_TAB history bundle in up to two tries. The first uses the
      /// adapter's KMZ name, or the lone MobileApp KMZ when that is allowed. The second uses the
      /// grid found through the root-level "S " bitmap in gkFieldTopic.
      /// </summary>
      public async Task<GrdFileFileSyncTopicHistoryBundle> FindSwatMapGrdFileSyncTopicHistoryBundle(ICompany company, IFarm farm, IField field, bool mobile, bool includeSingleKmzInMobileAppFolder, IFileSyncTopicBase gkFieldTopic)
      {
         var swatMapkmzFileName = await FindSwatMapKmzFileName(company, farm, field, mobile).ConfigureAwait(false);
         if (string.IsNullOrEmpty(swatMapkmzFileName))
         {
            if (includeSingleKmzInMobileAppFolder)
            {
               var hist2 = await FindSwatMapKMZFileSyncTopicHistoryByLookingForASingleSwatMapKMZInTheMobileAppDirectory(company, farm, field, mobile).ConfigureAwait(false);
               if (hist2 != null)
               {
                  // History paths carry the MobileApp\ folder, while adapter names are bare file
                  // names. Trimming the prefix gives the same form, so 'MobileApp\S North.kmz'
                  // becomes 'S North.kmz' before conversion.
                  swatMapkmzFileName = StringTrimmingHelpers.TrimSpecificStart(hist2.FilePath.ToString(), "MobileApp\\", StringComparison.Ordinal);
               }
            }
         }

         var ret = await TryGettingBundleForKMZFileName(company, farm, field, mobile, swatMapkmzFileName).ConfigureAwait(false);
         // The first bundle is accepted only when its grid record exists; a bundle holding only
         // .gdw or .COL_TAB records falls through to the bitmap route.
         if (ret?.Grd != null)
         {
            return ret;
         }
         var sokmd = await FindSwatMapGridFileSyncTopicHistoryFromBMPInMainDirectory(company, farm, field, mobile, gkFieldTopic).ConfigureAwait(false);
         // The bitmap route yields the grid history itself. Its FileName, e.g. 'North.grd', goes
         // back through the conversion, which trims '.grd' and rebuilds 'ZoneMaps\North.grd', so
         // the companion files are found too. No grid gives an empty name and a null bundle.
         var fromBmpName = sokmd?.FileName ?? "";

         var ret2 = await TryGettingBundleForKMZFileName(company, farm, field, mobile, fromBmpName).ConfigureAwait(false);
         // Unlike the first try, this bundle is returned whenever a name existed, even if its Grd
         // member is null.
         if (ret2 != null)
         {
            return ret2;
         }

         return null;
      }
      /// <summary>
      /// Returns null for a null or empty name. Otherwise it always returns a bundle, and each
      /// member is null on its own when the topic or that file's history is missing. The three
      /// lookups run one after another, and each fetches the topic again.
      /// </summary>
      private async Task<GrdFileFileSyncTopicHistoryBundle> TryGettingBundleForKMZFileName(ICompany company, IFarm farm, IField field, bool mobile, string swatMapkmzFileName)
      {
         if (!string.IsNullOrEmpty(swatMapkmzFileName))
         {
            var swatMapGrdFilePath = ConvertSwatMapKMZFileNameToGrdFileName(swatMapkmzFileName);
            // The sibling files share the grid's base name. Replace swaps every '.grd' occurrence,
            // ignoring case, so 'ZoneMaps\North.GRD' gives 'ZoneMaps\North.gdw' and
            // 'ZoneMaps\North.COL_TAB'.
            var swatMapGdwFilePath = swatMapGrdFilePath.Replace(".grd", ".gdw", StringComparison.OrdinalIgnoreCase);
            var swatMapColTabFilePath = swatMapGrdFilePath.Replace(".grd", ".COL_TAB", StringComparison.OrdinalIgnoreCase);

            var hist = await GetFileSyncTopicHistoryForFieldForPath(company, farm, field, mobile, new FilePathApp(swatMapGrdFilePath)).ConfigureAwait(false);
            var gdwHist = await GetFileSyncTopicHistoryForFieldForPath(company, farm, field, mobile, new FilePathApp(swatMapGdwFilePath)).ConfigureAwait(false);
            var colTabHist = await GetFileSyncTopicHistoryForFieldForPath(company, farm, field, mobile, new FilePathApp(swatMapColTabFilePath)).ConfigureAwait(false);

            var ret = new GrdFileFileSyncTopicHistoryBundle
            {
               Grd = hist,
               Gdw = gdwHist,
               ColTab = colTabHist
            };

            return ret;
         }
         return null;
      }

      /// <summary>
      /// Trims a leading 'S ' (ordinal, case-sensitive), then a trailing .kmz, .bmp and .grd in
      /// that order (ignoring case), and puts the result in ZoneMaps with a backslash. Example: 'S
      /// North 40.kmz' becomes 'North 40', then 'ZoneMaps\North 40.grd'.
      /// </summary>
      private string ConvertSwatMapKMZFileNameToGrdFileName(string swatMapKMZFileName)
      {
         var fn0 = StringTrimmingHelpers.TrimSpecificStart(swatMapKMZFileName, "S ",  StringComparison.Ordinal);
         var fn1 = StringTrimmingHelpers.TrimSpecificEnd(fn0, ".kmz", StringComparison.OrdinalIgnoreCase);
         var fn2 = StringTrimmingHelpers.TrimSpecificEnd(fn1, ".bmp", StringComparison.OrdinalIgnoreCase);
         var fn3 = StringTrimmingHelpers.TrimSpecificEnd(fn2, ".grd", StringComparison.OrdinalIgnoreCase);
         return $@"ZoneMaps\{fn3}.grd";
      }
      /// <summary>
      /// Single-file history lookup shared by the bundle and KMZ methods. The topic is fetched
      /// before the path is checked, and either one being null yields null. Delete records are not
      /// filtered out here.
      /// </summary>
      private async Task<IFileSyncTopicHistoryBase> GetFileSyncTopicHistoryForFieldForPath(ICompany company, IFarm farm, IField field, bool mobile, FilePathApp filePathApp)
      {
         //gkfield topics /history
         var topic = await _fileSyncTopicLocator.GetGKFieldTopic(company, farm, field, mobile).ConfigureAwait(false);
         if (topic == null)
         {
            return null;
         }
         if (filePathApp == null)
         {
            return null;
         }

         var hist = await _fileSyncTopicBaseRepository.GetFileSyncTopicHistoryForFilePath(topic, $@"{filePathApp}").ConfigureAwait(false);
         return hist;
      }
      public async Task<IFileSyncTopicHistoryBase> FindSwatMapKMZFileSyncTopicHistoryByLookingForASingleSwatMapKMZInTheMobileAppDirectory(ICompany company, IFarm farm, IField field, bool mobile)
      {
         //gkfield topics /history
         var topic = await _fileSyncTopicLocator.GetGKFieldTopic(company, farm, field, mobile).ConfigureAwait(false);
         if (topic == null)
         {
            return null;
         }
         var hists0 = await _fileSyncTopicBaseRepository.GetFileSyncTopicHistoriesInExactSubFolder(topic, "MobileApp").ConfigureAwait(false);
         // Keeps records whose lower-cased file name ends in .kmz (so .KMZ counts), that pass the
         // SWAT map name test, and whose operation is not Delete.
         var hists = hists0.Where(t => t.FileName.ToLower().EndsWith(".kmz")
           && SWAT.IsSwatMapName(t.FileName)
           && t.Operation != "Delete");

         // The query is materialised once, so the count and the pick do not enumerate it twice.
         var hista = hists as IFileSyncTopicHistoryBase[] ?? hists.ToArray();
         // Only an unambiguous result is returned: zero matches or two or more both give null.
         return hista.Count() != 1 ? null : hista.FirstOrDefault();
      }
      /// <summary>
      /// Tries the adapter-named grid first, then the grid named after the root-level 'S ' bitmap.
      /// The topic fetched for the fallback may be null; the bitmap method then returns null.
      /// </summary>
      public async Task<IFileSyncTopicHistoryBase> FindSwatMapGridFileSyncTopicHistoryAnyWayPossible( ICompany company, IFarm farm, IField field, bool mobile)
      {
         var grdHic = await FindSwatMapGridFileSyncTopicHistoryFromGroundTruthOperation(company, farm, field, mobile).ConfigureAwait(false);
         if (grdHic != null)
         {
            return grdHic;
         }

         //if we couldn't find using groundtruth operation.....
         var topic = await _fileSyncTopicLocator.GetGKFieldTopic(company, farm, field, mobile).ConfigureAwait(false);
         var bmpResult =
            await FindSwatMapGridFileSyncTopicHistoryFromBMPInMainDirectory(company, farm, field, mobile, topic).ConfigureAwait(false);
         return bmpResult;
      }

      public async Task<IFileSyncTopicHistoryBase> FindSwatMapGridFileSyncTopicHistoryFromGroundTruthOperation(ICompany company, IFarm farm, IField field, bool mobile)
      {
         var swatMapkmzFileName = await FindSwatMapKmzFileName(company, farm, field, mobile).ConfigureAwait(false);
         // FindSwatMapKmzFileName never returns an empty string, so this null test also covers an
         // empty adapter selection.
         if (swatMapkmzFileName == null)
         {
            return null;
         }

         // This path keeps the full base name: 'S North.kmz' maps to 'S North.grd' under ZoneMaps.
         // The bundle conversion, by contrast, drops the 'S ' prefix.
         var filePathInZoneMapsFolder = GetGridFilePathFromKmzFilePath(swatMapkmzFileName);
         var topic = await _fileSyncTopicLocator.GetGKFieldTopic(company, farm, field, mobile).ConfigureAwait(false);
         if (topic == null)
         {
            return null;
         }

         var hist = await _fileSyncTopicBaseRepository.GetFileSyncTopicHistoryForFilePath(topic, $@"{filePathInZoneMapsFolder}").ConfigureAwait(false);
         if (hist == null)
         {
            return null;
         }
         // A history entry that records a deletion counts as no grid at all.
         if (hist.Operation == "Delete")
         {
            return null;
         }
         return hist;
      }

      /// <summary>
      /// Turns the lone 'S ' bitmap at the topic root into a KMZ name, then looks up the matching
      /// ZoneMaps grid in gkFieldTopic's history and drops deleted entries.
      /// </summary>
      public async Task<IFileSyncTopicHistoryBase> FindSwatMapGridFileSyncTopicHistoryFromBMPInMainDirectory(ICompany company, IFarm farm, IField field, bool mobile, IFileSyncTopicBase gkFieldTopic)
      {
         // The helper returns null only for a null topic; when there is not exactly one qualifying
         // bitmap it returns an empty string.
         var swatMapKmzFileName = await FindKmzFileNameFromSwatBitmapFileName(gkFieldTopic).ConfigureAwait(false);
         if (swatMapKmzFileName == null)
         {
            return null;
         }

         var gridFile = GetGridFilePathFromKmzFilePath(swatMapKmzFileName);

         if (gkFieldTopic == null)
         {
            return null;
         }
         var hist = await _fileSyncTopicBaseRepository.GetFileSyncTopicHistoryForFilePath(gkFieldTopic, $@"{gridFile}").ConfigureAwait(false);
         if (hist == null)
         {
            return null;
         }
         if (hist.Operation == "Delete")
         {
            return null;
         }
         return hist;

      }

      /// <summary>
      /// Needs exactly one record that is active, not deleted, not a directory and a .bmp. Its path
      /// must equal its file name, which places it at the topic root, and must start with 'S '
      /// ignoring case.
      /// </summary>
      async Task<string> FindKmzFileNameFromSwatBitmapFileName(IFileSyncTopicBase fileSyncTopicBase)
      {
         if (fileSyncTopicBase == null)
         {
            return null;
         }

         var hists = await _fileSyncTopicBaseRepository.GetFileSyncTopicHistories(fileSyncTopicBase).ConfigureAwait(false);
         var histsList = hists.Where(t => !t.IsDirectory
            && t.Active
            && t.Operation != "Delete"
            && t.FileName.ToLower().EndsWith(".bmp")
            && t.FilePath.StartsWith("S ",StringComparison.OrdinalIgnoreCase)
            && t.FilePath == t.FileName
            ).ToList();
         if (histsList.Count == 1)
         {
            // Strips leading S/s characters and spaces, removes the .bmp ending and appends .kmz,
            // so 'S North 40.bmp' gives 'North 40.kmz'.
            return histsList.First().FileName.TrimStart('S').TrimStart('s').TrimStart(' ').TrimEnd(".bmp",StringComparison.CurrentCulture) + ".kmz";
         }

         //swat map corresponding to this bmp is not in the proper format, so we fail
         return "";
      }

      /// <summary>
      /// Scans every history record of the field topic for an active, non-deleted .kmz whose path
      /// starts with MobileApp, newest DateChangedTicks first. It returns the first one whose name
      /// passes the SWAT-or-zone map test.
      /// </summary>
      [Obsolete("Don't use this way anymore")]
      public async Task<IFileSyncTopicHistoryBase> FindSwatMapGridFileSyncTopicHistoryFromOldWayJustLoopingThroughFileSyncTopicHistories(
       ICompany company, IFarm farm, IField field, bool mobile)
      {
         //gkfield topics /history
         var topic = await _fileSyncTopicLocator.GetGKFieldTopic(company, farm, field, mobile).ConfigureAwait(false);
         if (topic == null)
         {
            return null;
         }
         // The query task starts here and is awaited in the foreach header.
         var hists = _fileSyncTopicBaseRepository.GetFileSyncTopicHistories(topic).ConfigureAwait(false);
         //most recent swat map first!
         foreach (var hist in (await hists).Where(t => !t.IsDirectory
              && t.Active
              && t.Operation != "Delete"
              && t.FileName.ToLower().EndsWith(".kmz")
              && t.FilePath.StartsWith("MobileApp")
              ).OrderByDescending(x=>x.DateChangedTicks).ToList())
         {
            if (SWAT.IsSwatMapOrZoneMapName(hist.FileName))
            {
               return hist;
            }
         }
         return null;
      }

      /// <summary>
      /// Uses System.IO Path, so the separator is the running platform's, any folder part is
      /// dropped, and only the last extension is replaced: 'S North.kmz' gives ZoneMaps plus 'S
      /// North.grd'.
      /// </summary>
      private static FilePathRelativeToTopic GetGridFilePathFromKmzFilePath(string kmzFileName)
      {
        var f =  Path.GetFileNameWithoutExtension(kmzFileName) + ".grd";
        var ret = new FilePathRelativeToTopic(Path.Combine("ZoneMaps", f));
         return ret;
      }

      /// <summary>
      /// The end date picks the year folder and the file match; the start date is only passed
      /// along. Company and farm are null in the topic request.
      /// </summary>
      public async Task<FilePathApp> FindVegetationCoverageMapKmZOnDisk(IField field, string mapEndDate, string mapStartDate)
      {
        // Dates are split on '-' and read as day-month-year, so part [2] is the year. "05-07-2024"
        // gives ElnoRex/2024. There is no guard, so a string with fewer than three parts throws.
        var year = mapEndDate.Split('-')[2];
        IFileSyncTopicBase gkFieldTopic = await _fileSyncTopicLocator.GetGKFieldTopic(null,null,field,false).ConfigureAwait(false);
        var rootPath = Path.Combine("MobileApp", "ElnoRex",year);
        var newswatMapkmzFileName = await FindVegetationKmzsInFileSyncTopicAtMobileAppPath(gkFieldTopic, mapEndDate, mapStartDate, rootPath).ConfigureAwait(false);

        // The search returns null when nothing matches; the empty-text test also rejects a path
        // whose text is empty.
        if (newswatMapkmzFileName == null || newswatMapkmzFileName.ToString() == "")
        {
           return null;
        }
      return newswatMapkmzFileName;
      }

      /// <summary>
      /// Same steps as the vegetation lookup, but through the crop search, with detectionType
      /// choosing among mid, early and general crop maps.
      /// </summary>
      public async Task<FilePathApp> FindCropCoverageMapKmZOnDisk( IField field, string mapEndDate, string mapStartDate,
         string detectionType)
      {
         var year = mapEndDate.Split('-')[2];
         IFileSyncTopicBase gkFieldTopic = await _fileSyncTopicLocator.GetGKFieldTopic(null, null, field, false).ConfigureAwait(false);
         var rootPath = Path.Combine("MobileApp", "ElnoRex", year);
         var newswatMapkmzFileName = await FindCropKmzsInFileSyncTopicAtMobileAppPath(gkFieldTopic, mapEndDate, mapStartDate, rootPath, detectionType).ConfigureAwait(false);

         if (newswatMapkmzFileName == null|| newswatMapkmzFileName.ToString() == "")
         {
            return null;
         }
         return newswatMapkmzFileName;
      }

      /// <summary>
      /// Weed counterpart: detectionType picks a mid, early or 'weeds' map, and otherwise any weed
      /// KMZ for the date is returned.
      /// </summary>
      public async Task<FilePathApp> FindWeedCoverageMapKmZOnDisk( IField field, string mapEndDate, string mapStartDate,
         string detectionType)
      {
         var year = mapEndDate.Split('-')[2];
         IFileSyncTopicBase gkFieldTopic = await _fileSyncTopicLocator.GetGKFieldTopic(null, null, field, false).ConfigureAwait(false);
         var rootPath = Path.Combine("MobileApp", "ElnoRex", year);
         var newswatMapkmzFileName = await FindWeedKmzsInFileSyncTopicAtMobileAppPath(gkFieldTopic, mapEndDate, mapStartDate, rootPath,detectionType).ConfigureAwait(false);

         if (newswatMapkmzFileName == null || newswatMapkmzFileName.ToString() == "")
         {
            return null;
         }

         return newswatMapkmzFileName;
      }

      /// <summary>
      /// Plants-per-acre counterpart, which takes no detection type.
      /// </summary>
      public async Task<FilePathApp> FindPlantsPerAcreMapKmZOnDisk(IField field, string mapEndDate, string mapStartDate)
      {
         var year = mapEndDate.Split('-')[2];
         IFileSyncTopicBase gkFieldTopic = await _fileSyncTopicLocator.GetGKFieldTopic(null, null, field, false).ConfigureAwait(false);
         var rootPath = Path.Combine("MobileApp", "ElnoRex", year);
         var newswatMapkmzFileName = await FindPlantStandKmzsInFileSyncTopicAtMobileAppPath(gkFieldTopic, mapEndDate, mapStartDate, rootPath).ConfigureAwait(false);

         if (newswatMapkmzFileName == null || newswatMapkmzFileName.ToString() == "")
         {
            return null;
         }

         return newswatMapkmzFileName;
      }

      /// <summary>
      /// Both dates are parsed as day-month-year into DateTime, so a non-numeric part throws
      /// FormatException and an impossible date throws ArgumentOutOfRangeException. The topic must
      /// be an IFileSyncTopic, because its FolderPath is read without a check.
      /// </summary>
      async Task<FilePathApp> FindCropKmzsInFileSyncTopicAtMobileAppPath(IFileSyncTopicBase fileSyncTopicBase, string mapEndDate, string mapStartDate, string rootPath, string detectionType)
      {
         if (fileSyncTopicBase == null)
         {
            return null;
         }

         var startDateArr = mapStartDate.Split('-');
         var endDateArr = mapEndDate.Split('-');
         var startDate2 = new DateTime(Convert.ToInt32(startDateArr[2]), Convert.ToInt32(startDateArr[1]), Convert.ToInt32(startDateArr[0]));
         var endDate = new DateTime(Convert.ToInt32(endDateArr[2]), Convert.ToInt32(endDateArr[1]), Convert.ToInt32(endDateArr[0]));
         var topic = fileSyncTopicBase as IFileSyncTopic;
         var rootPathFilePathApp = new FilePathApp(rootPath);
         var fullPath = _iCRIO.Path.Combine(topic.FolderPath, rootPathFilePathApp);
         // Keeps files in that one folder whose extension is .kmz in any case and whose file name
         // contains 'crop', ignoring case.
         var kmzsInFolder = _iCRIO.Directory.GetFiles(fullPath).Where(t=>_iCRIO.Path.GetExtension(t).ToLowerInvariant() == ".kmz" && _iCRIO.Path.GetFileName(t).ContainsIgnoreCase("crop")).ToList();
         var validCropKmzs = new List<FilePathApp>();
         // The end date is rendered as yyyyMMdd and must appear in the full path: '14-06-2023'
         // gives '20230614'.
         var startDate3 = endDate.ToString("yyyyMMdd");
         foreach (var kmz in kmzsInFolder)
         {
            if (kmz.ToString().Contains(startDate3))
            {
               validCropKmzs.Add(kmz);
            }
         }


         // Checks run in the order mid, early, crop, so a type containing both 'mid' and 'crop'
         // takes the mid map. Each check picks the last match in listing order and returns null if
         // that kind is absent. A type matching none of them also returns null.
         if (detectionType.ContainsIgnoreCase("mid"))
         {
            return validCropKmzs.LastOrDefault(x => x.ToString().ContainsIgnoreCase("mid"));
         }

         if (detectionType.ContainsIgnoreCase("early"))
         {
            return validCropKmzs.LastOrDefault(x => x.ToString().ContainsIgnoreCase("early"));
         }

         if (detectionType.ContainsIgnoreCase("crop"))
         {
            return validCropKmzs.LastOrDefault(x => x.ToString().ContainsIgnoreCase("crop"));
         }
         return null;
      }

      async Task<FilePathApp> FindPlantStandKmzsInFileSyncTopicAtMobileAppPath(IFileSyncTopicBase fileSyncTopicBase, string mapEndDate, string mapStartDate, string rootPath = "")
      {
         if (fileSyncTopicBase == null)
         {
            return null;
         }

         var startDateArr = mapStartDate.Split('-');
         var endDateArr = mapEndDate.Split('-');
         var startDate2 = new DateTime(Convert.ToInt32(startDateArr[2]), Convert.ToInt32(startDateArr[1]), Convert.ToInt32(startDateArr[0]));
         var endDate = new DateTime(Convert.ToInt32(endDateArr[2]), Convert.ToInt32(endDateArr[1]), Convert.ToInt32(endDateArr[0]));
         var topic = fileSyncTopicBase as IFileSyncTopic;
         var rootPathFilePathApp = new FilePathApp(rootPath);
         var fullPath = _iCRIO.Path.Combine(topic.FolderPath, rootPathFilePathApp);
         // Matches file names containing 'plantspera', ignoring case.
         var kmzsInFolder = _iCRIO.Directory.GetFiles(fullPath).Where(t=>_iCRIO.Path.GetExtension(t).ToLowerInvariant() == ".kmz" && _iCRIO.Path.GetFileName(t).ContainsIgnoreCase("plantspera")).ToList();
         var validCropKmzs = new List<FilePathApp>();
         var startDate3 = endDate.ToString("yyyyMMdd");
         foreach (var kmz in kmzsInFolder)
         {
            if (kmz.ToString().Contains(startDate3))
            {
               validCropKmzs.Add(kmz);
            }
         }

         // Returns the last dated match in directory listing order, or null when there is none.
         return validCropKmzs.Count == 0?null:validCropKmzs.LastOrDefault();
      }

      /// <summary>
      /// The date token is built by joining the split parts, without parsing: '14-06-2023' gives
      /// '20230614', but an unpadded '4-6-2023' gives '202364'. Both 'vegetation' and the date are
      /// matched against the whole path, not just the file name.
      /// </summary>
      async Task<FilePathApp> FindVegetationKmzsInFileSyncTopicAtMobileAppPath(IFileSyncTopicBase fileSyncTopicBase, string mapEndDate, string mapStartDate, string rootPath = "")
      {
         if (fileSyncTopicBase == null)
         {
            return null;
         }

         var vegetationFileName = "vegetation";

         var startDateArr = mapStartDate.Split('-');
         var startDate = startDateArr[2] + startDateArr[1] + startDateArr[0];
         var endDateArr = mapEndDate.Split('-');
         var endDate = endDateArr[2] + endDateArr[1] + endDateArr[0];
         var topic = fileSyncTopicBase as IFileSyncTopic;
         var rootPathFilePathApp = new FilePathApp(rootPath);
         var fullPath = _iCRIO.Path.Combine(topic.FolderPath, rootPathFilePathApp);
         var kmzsInFolder = _iCRIO.Directory.GetFiles(fullPath).Where(t=>_iCRIO.Path.GetExtension(t).ToLowerInvariant() == ".kmz" && t.ToString().ContainsIgnoreCase(vegetationFileName) && t.ToString().Contains(endDate)).ToList();
          return kmzsInFolder.Any()? kmzsInFolder.LastOrDefault():null;
      }

      /// <summary>
      /// The date token is built by joining the parts, as in the vegetation search. 'weed' must be
      /// in the file name, while the date can be anywhere in the path.
      /// </summary>
      async Task<FilePathApp> FindWeedKmzsInFileSyncTopicAtMobileAppPath(IFileSyncTopicBase fileSyncTopicBase, string mapEndDate, string mapStartDate, string rootPath, string detectionType)
      {
         if (fileSyncTopicBase == null)
         {
            return null;
         }

         var startDateArr = mapStartDate.Split('-');
         var startDate = startDateArr[2] + startDateArr[1] + startDateArr[0];
         var endDateArr = mapEndDate.Split('-');
         var endDate = endDateArr[2] + endDateArr[1] + endDateArr[0];
         var topic = fileSyncTopicBase as IFileSyncTopic;
         var rootPathFilePathApp = new FilePathApp(rootPath);
         var fullPath = _iCRIO.Path.Combine(topic.FolderPath, rootPathFilePathApp);
         var kmzsInFolder = _iCRIO.Directory.GetFiles(fullPath).Where(t=>_iCRIO.Path.GetExtension(t).ToLowerInvariant() == ".kmz" && _iCRIO.Path.GetFileName(t).ContainsIgnoreCase("weed") && t.ToString().Contains(endDate)).ToList();
         // Priority is mid, then early, then 'weeds'. A matched type that finds no file returns
         // null without trying the next type. A type naming none of them gets the last weed KMZ
         // for the date.
         if (detectionType.ContainsIgnoreCase("mid"))
         {
            return kmzsInFolder.LastOrDefault(x=>x.ToString().ContainsIgnoreCase("mid"));
         }

         if (detectionType.ContainsIgnoreCase("early"))
         {
            return kmzsInFolder.LastOrDefault(x => x.ToString().ContainsIgnoreCase("early"));
         }

         if (detectionType.ContainsIgnoreCase("weeds"))
         {
            return kmzsInFolder.LastOrDefault(x => x.ToString().ContainsIgnoreCase("weeds"));
         }
         return kmzsInFolder.Any() ? kmzsInFolder.LastOrDefault(): null;
      }

      /// <summary>
      /// Returns an empty list, never null, when the topic is null. Otherwise it returns the .kmz
      /// files directly in rootPath whose full path passes SWAT.IsSwatMapName, in listing order.
      /// </summary>
      async Task<List<FilePathApp>> FindSwatMapKmzsInFileSyncTopicAtRootPath(IFileSyncTopicBase fileSyncTopicBase, string rootPath = "")
      {
          var ret = new List<FilePathApp>();
         if (fileSyncTopicBase == null)
         {
            return ret;
         }
         var topic = fileSyncTopicBase as IFileSyncTopic;
         var rootPathFilePathApp = new FilePathApp(rootPath);
         var fullPath = _iCRIO.Path.Combine(topic.FolderPath, rootPathFilePathApp);
         var kmzsInFolder =  _iCRIO.Directory.GetFiles(fullPath).Where(t => _iCRIO.Path.GetExtension(t).ToLowerInvariant() == ".kmz");
         foreach (var fname in kmzsInFolder)
         {
            if (SWAT.IsSwatMapName(fname.ToString()))
            {
               ret.Add(fname);
            }
         }
         return ret;
      }

      /// <summary>
      /// The app path of the SWAT map grid found by FindSwatMapGridFileSyncTopicHistoryAnyWayPossible,
      /// or null when there is none.
      /// </summary>
      public async Task<FilePathApp> FindSwatMapGrd(ICompany company, IFarm farm, IField field, bool mobile)
      {
         var grdHistory = await FindSwatMapGridFileSyncTopicHistoryAnyWayPossible(company, farm, field, mobile).ConfigureAwait(false);
         if (grdHistory == null)
         {
            return null;
         }
         // The history's FilePath is relative to the topic, so it is joined to the topic's
         // FolderPath. The topic is fetched again and must be an IFileSyncTopic.
         var topic = await _fileSyncTopicLocator.GetGKFieldTopic(company, farm, field, mobile).ConfigureAwait(false) as IFileSyncTopic;
         return _iCRIO.Path.Combine(topic.FolderPath, new FilePathApp(grdHistory.FilePath));
      }

      /// <summary>
      /// Searches only the ZoneMaps folder on disk and returns the first SWAT-named .grd in listing
      /// order. It returns null when the topic is null or no such file exists.
      /// </summary>
      public async Task<FilePathApp> FindSwatMapGrdOnDisk( IField field)
      {
         //get swat map
         var gkFieldTopic = await _fileSyncTopicLocator.GetGKFieldTopic(null,null,field,false);
         var pp = new List<string>
         {
            @"ZoneMaps"
         };
         foreach (var p in pp)
         {
            var swatMapkmzFileName = await FindSwatMapGrdsInFileSyncTopicAtRootPath(gkFieldTopic, p).ConfigureAwait(false);
            if (swatMapkmzFileName != null)
            {
               if (swatMapkmzFileName.ToString() != "" && swatMapkmzFileName.Count >0)
               {
                  return swatMapkmzFileName[0];
               }
            }
         }
         return null;
      }

      /// <summary>
      /// Reads the last three underscore-separated parts of each base name as year, month and day:
      /// 'North_2024_07_05.kmz' gives 5 July 2024. Names whose parts do not parse are skipped. A
      /// name with fewer than three parts throws IndexOutOfRangeException.
      /// </summary>
      private FilePathApp GetMostRecentKmz(IEnumerable<FilePathApp> fileNames)
      {
         var listOfDatesAndFileName = new Dictionary<FilePathApp, DateTime>();
         foreach (var fileName in fileNames)
         {
            var names = Path.GetFileNameWithoutExtension(fileName.ToString()).Split('_');
            var count = names.Length;

            if (int.TryParse(names[count - 3], out var year) && int.TryParse(names[count - 2], out var month) &&
               int.TryParse(names[count - 1], out var day))
            {
               var date = new DateTime(year, month, day);
               listOfDatesAndFileName.Add(fileName, date);
            }
         }

         // With no dated files the predicate never runs and the result is null. Otherwise Max is
         // recomputed for each entry tested, and ties go to the first entry enumerated.
         var b = listOfDatesAndFileName.FirstOrDefault(x => x.Value == listOfDatesAndFileName.Values.Max()).Key;
         return b;
      }
      

      /// <summary>
      /// Same scan as the KMZ search, but for .grd files; an empty list stands for both a null
      /// topic and no matches.
      /// </summary>
      async Task<List<FilePathApp>> FindSwatMapGrdsInFileSyncTopicAtRootPath(IFileSyncTopicBase fileSyncTopicBase, string rootPath = "")
      {
         var ret = new List<FilePathApp>();
         if (fileSyncTopicBase == null)
         {
            return ret;
         }
         var topic = fileSyncTopicBase as IFileSyncTopic;
         var rootPathFilePathApp = new FilePathApp(rootPath);
         var fullPath = _iCRIO.Path.Combine(topic.FolderPath, rootPathFilePathApp);
         var grdsInFolder =  _iCRIO.Directory.GetFiles(fullPath).Where(t => _iCRIO.Path.GetExtension(t).ToLowerInvariant() == ".grd");
         foreach (var fname in grdsInFolder)
         {
            if (SWAT.IsSwatMapName(fname.ToString()))
            {
               ret.Add(fname);
            }
         }
         return ret;
      }
   }
}
