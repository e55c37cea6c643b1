/*
 * Shared helper for the layer-prep steps. The constructor supplies the server connection and the
 * repositories. The status updater and the overwrite warner come later through SetData, and the
 * methods that use them fail until SetData has run. Input checks (file existence, nominal area)
 * return lists of LayerPrepError instead of throwing, so callers can show every problem at once.
 * It also saves checked grids without prompting, and makes sure a field has a "Field Border"
 * region and a soil-survey polygon ID taken from its shapefile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep
{
    [SRDITransient]
    public class LayerPrepEngine
    {
        private MELLAREXServerConnection _serverConnection;
        private IFieldRepository _fieldRepository;
        private IFieldRegionRepository _fieldRegionRepository;
        /// <summary>
        /// Stays null until SetData is called. CreateFieldRegionIfRequired,
        /// AddEntryValueAndSaveGrid2 and SaveGrid2 all dereference it.
        /// </summary>
        private IWorkFlowStatusUpdater _StatusUpdater;
        private ILayerPrepOverwriteFilesWarner _LayerPrepOverwriteFilesWarner;

        public LayerPrepEngine(MELLAREXServerConnection serverConnection, IFieldRepository fieldRepository, IFieldRegionRepository fieldRegionRepository)
        {
            _serverConnection = serverConnection;
            _fieldRepository = fieldRepository;
            _fieldRegionRepository = fieldRegionRepository;
        }

        /// <summary>
        /// LayerPrepProcessor_StandAlone calls this first, before any step receives the engine.
        /// </summary>
        public void SetData(IWorkFlowStatusUpdater statusUpdater, ILayerPrepOverwriteFilesWarner layerPrepOverwriteFilesWarner)
        {
            _StatusUpdater = statusUpdater;
            _LayerPrepOverwriteFilesWarner = layerPrepOverwriteFilesWarner;
        }

        /// <summary>
        /// Called for import ranch only (or any ranch that has had the concept of FieldBorder region removed). Will make it if it is not present, and get polygon ID.
        /// </summary>
        public async System.Threading.Tasks.Task CreateFieldRegionIfRequired(string shapeFilePath, IField field)
        {
            // A missing file or a non-shapefile path returns quietly. No region is made and the
            // polygon ID is left unchanged.
            if (!File.Exists(shapeFilePath))
            {
                return;
            }
            // This is a case-insensitive substring test, so ".shp" anywhere in the path passes,
            // not only at the end.
            if (!shapeFilePath.ToLower().Contains(".shp"))
            {
                return;
            }

            ShapeFile shp = ShapeFile.LoadShapeFile(shapeFilePath, "");

            // A region is created only when the field has no region of type "Field Border". An
            // existing border region is never updated from a newer shapefile.
            if (!field.FieldRegions().Any(t => t.FieldRegionType == "Field Border"))
            {
                _StatusUpdater.UpdateStatusMessage("New field: Making up new field region to store the field border.");
                var fieldRegion = _fieldRegionRepository.CreateNew();
                fieldRegion.FieldID = field.FieldID;
                fieldRegion.Description = field.FieldName;
                fieldRegion.FieldRegionType = "Field Border";
                fieldRegion.Shape = ShapeFile_Manager.ToWKT(shp);
                fieldRegion.ShapeFormat = "";
                fieldRegion.Save();

                // Despite its name, the value is the shapefile's center point.
                var northWestPoint = shp.CenterPoint();

                // The field's coordinates are replaced only when both center values are nonzero
                // and at least one differs. For example, a center of (0, 45) is skipped and the
                // stored position is kept.
                if (northWestPoint.Lat != 0 && northWestPoint.Lon != 0 &&  field != null && (field.Latitude != northWestPoint.Lat||field.Longitude!=northWestPoint.Lon))
                {
                   field.Latitude=northWestPoint.Lat;
                   field.Longitude=northWestPoint.Lon;
                   field.Save();
                }
            }

            // This runs on every call, even when the border region already existed. A failed
            // lookup gives 0, which is then stored if it differs from the current ID. The field is
            // saved only on a change.
            var newPolygonId1 = await GetPolyFromLatLon(shp.CenterPoint().Lat, shp.CenterPoint().Lon);
            if (field.SoilSurveyPolygonID != newPolygonId1)
            {
                field.SoilSurveyPolygonID = newPolygonId1;
                _fieldRepository.Save(field);
            }
        }

        /// <summary>
        /// Returns 0 when the soil-survey request yields null, so callers cannot tell "no polygon"
        /// from a polygon whose ID is 0.
        /// </summary>
        public async Task<long> GetPolyFromLatLon(double lat, double lon)
        {
            var loadResult = await GetSoilSurveyRequest.GetSoilSurvey(_serverConnection, lat, lon, 0);
            if (loadResult == null)
            {
                return 0;
            }
            return loadResult.PolyID;
        }

        /// <summary>
        /// All six paths are checked with no early exit. Each missing file adds one error, so an
        /// empty list means every file exists. DepressionsGridFile and FlowAccumulationGridFile
        /// must be non-null.
        /// </summary>
        public List<LayerPrepError> CheckFilesExist(LayerPrepDto layerPrepDto)
        {
            List<LayerPrepError> retval = new List<LayerPrepError>();
            void AddErrorIfFileDoesntExist(string filePath, string message) { if (!File.Exists(filePath)) { retval.Add(new LayerPrepError(message)); } }

            AddErrorIfFileDoesntExist(layerPrepDto.EMCShallowGridPath, $"EMC Shallow is not a valid grid file. Please choose another. Path is {layerPrepDto.EMCShallowGridPath}");
            AddErrorIfFileDoesntExist(layerPrepDto.EMCDeepGridPath, $"EMC Deep is not a valid grid file. Please choose another.");
            AddErrorIfFileDoesntExist(layerPrepDto.LidarGridPath, $"The Lidar grid is not a valid grid file. Please choose another.");
            AddErrorIfFileDoesntExist(layerPrepDto.DepressionsGridFile.FilePath, $"Depression grid is not a valid grid file. Please choose another.");
            AddErrorIfFileDoesntExist(layerPrepDto.FlowAccumulationGridFile.FilePath, $"FlowAccumulation-Main grid is not a valid grid file. Please choose another.");
            AddErrorIfFileDoesntExist(layerPrepDto.ShapeFilePath, $"You have not supplied a shapefile. We need a shapefile to calculate out the acres. Please choose one.");

            return retval;
        }

        /// <summary>
        /// Nominal area rules: -5 gives only the "negative" error, 0 or null gives only the "not
        /// supplied" error, and 12.5 gives an empty list. A value never produces both errors.
        /// </summary>
        public List<LayerPrepError> CheckForGPSAcresErrors(LayerPrepDto layerPrepDto)
        {
            List<LayerPrepError> retval = new List<LayerPrepError>();
            void AddError(string message) { retval.Add(new LayerPrepError(message)); }

            if (layerPrepDto.NominalArea != null)
            {
                if (layerPrepDto.NominalArea < 0)
                {
                    AddError("Nominal acres can't be negative. Please enter a good value.");
                }
            }
            if (layerPrepDto.NominalArea == null || layerPrepDto.NominalArea == 0)
            {
                AddError("You have not supplied a nominal acres value. Please enter a good value.");
            }
            return retval;
        }

        /// <summary>
        /// When IsChecked is false nothing happens: no value is added and no file is written. When
        /// it is true, EntryValue goes to GridValueAdder before the grid is logged and saved.
        /// </summary>
        public void AddEntryValueAndSaveGrid2(LayerPrepDto layerPrepDto, LayerPrepGridDto layerPrepGridDto, Grid grid)
        {
            var filePath = layerPrepGridDto.FilePath;
            if (layerPrepGridDto.IsChecked)
            {
                GridValueAdder.AddValueToGrid(grid, layerPrepGridDto.EntryValue, true);
                layerPrepDto.LayerPrepLogger.Log("Saving " + layerPrepGridDto.Description + " as " + filePath);
                _StatusUpdater.UpdateStatusMessage("Save Grid to " + filePath);
                SaveGridWithNoWarnings(grid, filePath);
            }
        }

        /// <summary>
        /// Same as AddEntryValueAndSaveGrid2, but the grid is saved as passed, with no entry value
        /// added.
        /// </summary>
        public void SaveGrid2(LayerPrepDto layerPrepDto, LayerPrepGridDto layerPrepGridDto, Grid grid)
        {
            var filePath = layerPrepGridDto.FilePath;
            if (layerPrepGridDto.IsChecked)
            {
                layerPrepDto.LayerPrepLogger.Log("Saving " + layerPrepGridDto.Description + " as " + filePath);
                _StatusUpdater.UpdateStatusMessage("Save Grid to " + filePath);
                SaveGridWithNoWarnings(grid, filePath);
            }
        }
        public void SaveGridWithNoWarnings(Grid suppliedGrid, string filename)
        {
            // The callbacks answer true to every filename query and drop every warning. The only
            // chance to stop an overwrite is CheckIfFilesCantBeOverwritten, which must run
            // beforehand.
            GridSaver.SaveGrid(suppliedGrid, filename, false, (fileName) => { return true; }, (warning) => { }, true);
        }

        /// <returns>
        /// true if cancelling is needed, false if cancelling is not needed.
        /// </returns>
        public bool CheckIfFilesCantBeOverwritten(LayerPrepDto layerPrepDto)
        {
            List<string> fileNamesWithProblem = new List<string>();
            foreach (LayerPrepGridDto layerPrepGridDto in layerPrepDto.DestinationGrids)
            {
                // A grid counts only if it is checked, marked to be saved, and already on disk.
                if (layerPrepGridDto.IsChecked && layerPrepGridDto.WillBeSaved && File.Exists(layerPrepGridDto.FilePath))
                {
                    fileNamesWithProblem.Add(layerPrepGridDto.FilePath);
                }
            }
            // The mobile-app elevation grid under the field folder is always checked, whatever the
            // destination grids are.
            FileInfo elevateInfo = new FileInfo(Path.Combine(layerPrepDto.GKFieldFolderPath, "MobileApp", "Elevation.grd"));
            if (elevateInfo.Exists) { fileNamesWithProblem.Add(elevateInfo.FullName); }

            if (fileNamesWithProblem.Count == 0) { return false; }

            // A false answer from the warner means the user declined, which turns into true
            // ("cancel"). With the standalone warner this never happens.
            if (!_LayerPrepOverwriteFilesWarner.WarnUserThatFilesWillBeOverWritten(fileNamesWithProblem))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The single-argument constructor leaves MessageType as an empty string.
    /// </summary>
    public class LayerPrepError
    {
        public string MessageType { get; set; } = "";
        public string Message { get; set; } = "";

        public LayerPrepError(string message)
        {
            Message = message;
        }
        public LayerPrepError(string msgType, string message)
        {
            MessageType = msgType;
            Message = message;
        }
    }
}
