/*
 * Builds a zone bitmap, its world file and per-zone acreage from the grid file that matches a
 * field's selected map. GenerateDefaultAcresAndMap resolves the field folder, finds the grid,
 * writes both files into a private temporary folder and fills ZoneAcres.
 * AcceptGeneratedAcresAndMap then moves them into the field folder in place of older map bitmaps.
 * GenerateMapBitmap renders the same grid to an in-memory SkiaSharp bitmap instead.
 * SetFarmAndField must be called before either generation method, and Dispose deletes the
 * temporary folder.
 */
using CropRecordsClientDB;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using static CropRecordsPCL.Helper.SWAT;
using static CropRecordsPCL.SwatConstants;
using CropRecordsPCL.Logging;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using SkiaSharp;
using System.Drawing.Imaging;
using CropRecordsCore.FieldWorkOrder.Adapter;
using System.IO;

namespace DalbeZo.Views;

[SRDITransient]
public class FieldVR_DefaultAcresAndMap_Generator : IDisposable
{
    private ClientDeviceUser _ClientDeviceUser;
    private readonly IServiceProvider _ServiceProvider;

    private string _tempDirectory; // Holds the generated bitmap and world file until accepted

    private string _selectedSwatMapFileName;

    private FileSyncTopicDesktop _gkFieldTopic;

    public SwatMapGridAcresStats ZoneAcres; // available when generation was successful.
    public string GeneratedBitmapPath; // available when generation was successful.
    public string GeneratedBitmapWorldPath; // available when generation was successful.
    private Field _field;
    private Farm_Desktop _farm;

    public FieldVR_DefaultAcresAndMap_Generator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
    {
        _ClientDeviceUser = clientDeviceUser;
        _ServiceProvider = serviceProvider;
    }

    public void SetFarmAndField(Field field, Farm_Desktop farm)
    {
        _field = field;
        _farm = farm;
    }

    public async Task<bool> GenerateDefaultAcresAndMap()
    {
        _gkFieldTopic = await FieldManager.GKFieldTopic(_field, _farm, _ClientDeviceUser);
        // Nothing is created unless the field topic exists and its FolderPathOwner flag is set.
        if (_gkFieldTopic == null || _gkFieldTopic.FolderPathOwner == false)
            return false;

        // Each call gets its own GUID-named folder under the system temp path; the folder outlives
        // this method and is removed by Dispose.
        _tempDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        if (!Directory.Exists(_tempDirectory))
        {
            Directory.CreateDirectory(_tempDirectory);
        }

        try
        {
            _selectedSwatMapFileName = GetSelectedSwatMap();
            if (string.IsNullOrEmpty(_selectedSwatMapFileName))
            {
                return false;
            }

            string gridFileName = VariableRateFileHelper.FindMatchingGrdFile(_gkFieldTopic.FolderPath.ToString(), _selectedSwatMapFileName);

            if (string.IsNullOrEmpty(gridFileName))
            {
                return false;
            }

            GenerateMapAndAcres(gridFileName);

            // A world file is written only when the source .gdw has at least eight lines, so a
            // shorter .gdw ends here with false even though the bitmap exists.
            if (GeneratedBitmapPath == null || !File.Exists(GeneratedBitmapPath) || GeneratedBitmapWorldPath == null || !File.Exists(GeneratedBitmapWorldPath) || ZoneAcres == null)
            {
                return false;
            }
        }
        catch (Exception)
        {
            // Any exception reports false; files already written stay in the temporary folder
            // until Dispose.
            return false;
        }

        return true;
    }

    public async Task<(bool success, SKBitmap? bitmap)> GenerateMapBitmap(bool useLegacyColorMapping = false)
    {
        _gkFieldTopic = await FieldManager.GKFieldTopic(_field, _farm, _ClientDeviceUser);
        if (_gkFieldTopic == null || _gkFieldTopic.FolderPathOwner == false)
            return (false, null);

        try
        {
            _selectedSwatMapFileName = GetSelectedSwatMap();
            if (string.IsNullOrEmpty(_selectedSwatMapFileName))
            {
                return (false, null);
            }

            string gridFileName = VariableRateFileHelper.FindMatchingGrdFile(_gkFieldTopic.FolderPath.ToString(), _selectedSwatMapFileName);

            if (string.IsNullOrEmpty(gridFileName))
            {
                return (false, null);
            }

            Grid grid = GridLoader.LoadGridFromFile(gridFileName);

            using (var bitmap = GridToBitmapHelper.CreateIndexedBitmapFromGrid(grid, useLegacyColorMapping))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Bmp);
                // Save leaves the stream position at the end; without the rewind, Decode would see
                // no data.
                stream.Seek(0, SeekOrigin.Begin);
                // The decoded SKBitmap outlives the disposed stream and must be disposed by the
                // caller.
                return (true, SKBitmap.Decode(stream));
            }
        }
        catch (Exception)
        {
            return (false, null);
        }
    }

    /// <summary>
    /// Valid only after GenerateDefaultAcresAndMap returned true, since it uses the field topic and
    /// paths set there. If any old bitmap cannot be deleted, nothing is copied and false is
    /// returned. The public paths are repointed to the copies so they stay valid after Dispose
    /// removes the temporary folder.
    /// </summary>
    public bool AcceptGeneratedAcresAndMap()
    {
        var fieldRootDir = _gkFieldTopic.FolderPath.ToString();
        if (!DeleteOldBmpFiles(fieldRootDir))
            return false;

        var path1 = Path.Combine(fieldRootDir, Path.GetFileName(GeneratedBitmapPath));
        var path2 = Path.Combine(fieldRootDir, Path.GetFileName(GeneratedBitmapWorldPath));

        File.Copy(GeneratedBitmapPath, path1, overwrite: true);
        File.Copy(GeneratedBitmapWorldPath, path2, overwrite: true);

        GeneratedBitmapPath = path1;
        GeneratedBitmapWorldPath = path2;
        return true;
    }

    /// <summary>
    /// Deletes the .bmp, .bmp.aux.xml and .bpw files in the given field root directory
    /// whose names contain one of the map file names.
    /// Throws if fieldRootDir is null or empty; returns false if a file cannot be deleted.
    /// </summary>
    private bool DeleteOldBmpFiles(string fieldRootDir)
    {
        if (string.IsNullOrEmpty(fieldRootDir))
            throw new InvalidOperationException("Parent directory could not be determined.");

        // File names are lower-cased before the contains test, and all matches are listed before
        // any deletion starts.
        foreach (var file in new[] { "*.bmp", "*.bmp.aux.xml", "*.bpw" }
               .SelectMany(ext => Directory.GetFiles(fieldRootDir, ext))
               .Where(f => SwatMapFileNames.Any(name => Path.GetFileName(f).ToLower().Contains(name))).ToList())
        {
            try { File.Delete(file); }
            catch (Exception) { return false; }
        }

        return true;
    }

    private void GenerateMapAndAcres(string filename)
    {
        var isMetric = Areas.MetricSet.Contains(_field.AcresUnit.ToLower());

        var grid = GridLoader.LoadGridFromFile(filename);
        GenerateBmp(grid, filename);
        ZoneAcres = GridZoneAcresCalculation.CalculateZoneAcresStatsFromGrid(grid, isMetric);
    }

    public string GetTotalAcres()
    {
        // Null zone entries count as zero and the sum is rounded to one decimal, e.g. zones of
        // 12.34 and 7.5 give "19.8". Requires ZoneAcres from a successful generation.
        return Math.Round(ZoneAcres.AcresByZone.Sum(zone => zone?.Acres ?? 0), 1).ToString();
    }

    private void GenerateBmp(Grid grid, string gridFilePath)
    {
        // Create the .bpw (bitmap world) file

        var sourceWorldFile = Path.ChangeExtension(gridFilePath, ".gdw");
        // Outputs take the grid's base name with an "S " prefix, e.g. grid "Zones.grd" yields "S
        // Zones.bmp" and "S Zones.bpw" in the temporary folder.
        GeneratedBitmapPath = Path.Combine(_tempDirectory, "S " + Path.GetFileNameWithoutExtension(gridFilePath) + ".bmp");
        GeneratedBitmapWorldPath = Path.Combine(_tempDirectory, "S " + Path.GetFileNameWithoutExtension(gridFilePath) + ".bpw");

        var allLines = File.ReadAllLines(sourceWorldFile);
        if (allLines.Length >= 8)
        {
            // The world file is the grid's .gdw with its seventh and eighth lines replaced by the
            // grid's low and high values; the other lines pass through unchanged.
            allLines[6] = grid.ValueLow.ToString();
            allLines[7] = grid.ValueHigh.ToString();
            File.WriteAllLines(GeneratedBitmapWorldPath, allLines);
        }

        // Create Bitmap file
        GridToBitmapHelper.CreateIndexedBitmapFromGrid(grid, GeneratedBitmapPath);
    }

    private string GetSelectedSwatMap()
    {
        // The adapter is resolved from the service provider on every call and given the field
        // before SelectedMap is read. An empty result makes the callers return false.
        var adaper = _ServiceProvider.GetRequiredService<IFieldWorkOrder_SwatMapSelectedAdapter>();
        adaper.SetField(_field);
        return adaper.SelectedMap;
    }

    public void Dispose()
    {
        // Delete temp directory and all its contents if it exists
        if (Directory.Exists(_tempDirectory))
        {
            // The delete is recursive. Directory.Exists returns false when no folder was ever
            // created, so Dispose then does nothing.
            Directory.Delete(_tempDirectory, true);
        }
    }
}
