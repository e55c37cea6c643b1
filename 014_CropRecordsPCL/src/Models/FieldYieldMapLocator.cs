/*
 * Finds the yield map grid files for a field and crop year. The field is resolved to its GK-Field
 * sync topic, and that topic's folder plus Yield\{year} gives the search folder. The .grd files
 * there are kept when their path mentions yield and not old. They are then narrowed to names that
 * start with four digits, end in yield, and mention neither target nor goal. Every stage returns
 * null when it finds nothing, and that null is passed straight up.
 */
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models;

[SRDISingletonAsInterfaces]
public class FieldYieldMapLocator : IFieldYieldMapLocator
{
    readonly IFileSyncTopicLocator _fileSyncTopicLocator;
    readonly ICRIO _iCRIO;
    readonly ILogger<FieldYieldMapLocator> _logger;
    readonly IFieldRepository _fieldRepository;

    public FieldYieldMapLocator(IFileSyncTopicLocator fileSyncTopicLocator, ICRIO crio,
        ILogger<FieldYieldMapLocator> logger, IFieldRepository fieldRepository)
    {
        _fileSyncTopicLocator = fileSyncTopicLocator;
        _iCRIO = crio;
        _logger = logger;
        _fieldRepository = fieldRepository;
    }


    /// <summary>
    /// Takes the first surviving file in directory listing order; the null-conditional index yields
    /// null when nothing matched, because the list method returns null rather than an empty list.
    /// </summary>
    public async Task<FilePathApp> FindYieldMapGrdOnDisk(IField field, int cropYear)
    {
        return (await FindAllYieldMapsGrdOnDiskForYear(field, cropYear).ConfigureAwait(false))?[0];
    }

    public async Task<List<FilePathApp>> FindAllYieldMapsGrdOnDiskForYear(IField field, int cropYear)
    {
        var cropPlantingYieldFolderPath = await GetYieldFolderPath(field, cropYear)
            .ConfigureAwait(false);
        if (cropPlantingYieldFolderPath == null) return null;

        var grds = await FindYieldMapGrdsInFileSyncTopicAtRootPath(cropPlantingYieldFolderPath)
            .ConfigureAwait(false);
        if (grds == null) return null;

        var filteredGrds = RemoveYieldsThatDontMatchPattern(grds);

        if (filteredGrds.ToString() == "") return null;
        if (filteredGrds.Count == 0) return null;

        return filteredGrds;
    }

    /// <summary>
    /// For example 2021_canola_yield.grd is kept, while 2021_canola_yield_target, canola_2021_yield
    /// and 2021_yield_goal are dropped.
    /// </summary>
    List<FilePathApp> RemoveYieldsThatDontMatchPattern(List<FilePathApp> grds)
    {
        // Year_Crop_Yield
        var retList = new List<FilePathApp>();

        foreach (var grd in grds)
        {
            //lower because all of the regex match patterns are lower case
            string grdLower = System.IO.Path.GetFileNameWithoutExtension(grd.ToString()).ToLower();

            //just to be explicit about what we cull out, we only wanna send the unadulterated yield maps
            //and get rid of the plan and adjusted yields maps
            if (grdLower.Contains("target"))
                continue;
            if (grdLower.Contains("goal"))
                continue;

            if (!MatchesPattern_Year_Crop_Yield(grdLower))
                continue;

            retList.Add(grd);
        }

        return retList;
    }

    bool MatchesPattern_Year_Crop_Yield(string grdNameLowerCase)
    {
        bool retVal = false;

        // The name must end in yield (the extension was already stripped) and begin with four
        // digits; anything after the fourth digit is free.
        if (!grdNameLowerCase.EndsWith("yield"))
            return false;

        bool leadingDigitsPattern = Regex.IsMatch(grdNameLowerCase, @"^\d{4}");

        if (leadingDigitsPattern)
            retVal = true;
        
        return retVal;
    }

    /// <summary>
    /// The checks run on the whole lower-cased path text, so old or yield appearing in a folder
    /// name also counts.
    /// </summary>
    async Task<List<FilePathApp>> FindYieldMapGrdsInFileSyncTopicAtRootPath(FilePathApp folderPathApp)
    {
        var retGrds = new List<FilePathApp>();


        var di = _iCRIO.Directory.GetFiles(folderPathApp)
            .Where(t => _iCRIO.Path.GetExtension(t).ToLowerInvariant() == ".grd");

        foreach (var f in di)
        {
            string fileName = f.ToString().ToLowerInvariant();

            if (fileName.Contains("old"))
                continue;

            if (fileName.Contains("yield") == false)
                continue;

            retGrds.Add(f);
        }

        return retGrds;
    }


    /// <summary>
    /// Returns null for a null field or when the field has no GK-Field topic; the topic lookup
    /// passes no company or farm, and mobile false.
    /// </summary>
    public async Task<FilePathApp> GetYieldFolderPath(IField field, int cropYear)
    {
        if (field == null) return null;

        var gkFieldTopic =
            await _fileSyncTopicLocator.GetGKFieldTopic(null, null, field, false)
                .ConfigureAwait(false);
        if (gkFieldTopic == null) return null;

        return GetYieldFolderPath(gkFieldTopic, cropYear);
    }

    /// <summary>
    /// Appends the relative path Yield\{cropYear}, e.g. Yield\2023, to the topic's folder through
    /// the injected path helper; a null topic gives an empty path rather than null.
    /// </summary>
    FilePathApp GetYieldFolderPath(IFileSyncTopicBase gkFieldTopicBase, int cropYear)
    {
        if (gkFieldTopicBase == null) return new FilePathApp("");

        var fileSyncTopic = gkFieldTopicBase as IFileSyncTopic;
        return _iCRIO.Path.Combine(fileSyncTopic.FolderPath, new FilePathApp($@"Yield\{cropYear}"));
    }
}
