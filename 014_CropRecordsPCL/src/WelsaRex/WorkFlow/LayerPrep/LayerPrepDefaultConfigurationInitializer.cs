/*
 * Builds a LayerPrepDto holding fixed default layer-preparation settings for one field folder.
 * Every grid path is derived from filePath, the logger is passed through, and all other values are
 * constants. LoadDefaultConfiguration sets the top-level settings in one object initializer, then
 * LoadRHSConfiguration fills the four grid groups. Only after that is DestinationGrids built,
 * because that list reads HomogenizeFillSave from those groups. The four group loaders follow one
 * pattern and differ only in entry values, checked flags and save file names.
 */
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Helper;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.LayerPrepSteps.Dtos;

namespace CropRecordsPCL.WelsaRex.WorkFlow.LayerPrep
{
    /// <summary>
    /// Holds no state; each call builds a new LayerPrepDto with new grid entries.
    /// </summary>
    public static class LayerPrepDefaultConfigurationInitializer
    {
        /// <summary>
        /// filePath is only used as the root of every path, and nothing is read from or checked on
        /// disk, since Path.Combine only joins strings and throws on a null argument.
        /// layerPrepLogger is stored as given.
        /// </summary>
        public static LayerPrepDto LoadDefaultConfiguration(string filePath, ILayerPrepLogger layerPrepLogger)
        {
            // ModData receives derived grids: Salinity.grd, EMCModLM.grd, EMCMod.grd and the four
            // group save files set in the loaders below.
            var modDataPath = Path.Combine(filePath, "ModData");
            // MapsData holds the EC Shallow, EC Deep, Elevation and Mask grids and the shape file,
            // plus EMC.grd, the save target of the shallow and deep merge.
            var mapsDataPath = Path.Combine(filePath, "MapsData");
            // Only Depressions.grd and FlowAccumulation-Main.grd are placed under WatershedLayers.
            var watershedLayersPath = Path.Combine(mapsDataPath, "WatershedLayers");
            // TopographyModeller holds the four landform files E.BRANELOR.grd, E.BRANELOR2.grd,
            // BRANELOR2.grd and BRANELOR.grd. LidarAlternativeGridFileName holds the bare name of
            // the third.
            var topoModellerPath = Path.Combine(mapsDataPath, "TopographyModeller");

            // ProcessorInformation is filled with constants, not read from the machine.
            // DepressionsGridFile and FlowAccumulationGridFile use nested initializers, which set
            // FilePath on objects the new LayerPrepDto already holds rather than creating new
            // ones, so those objects must exist after construction. The shallow and deep merge
            // percentages, 60 and 40, add up to 100. EMCShallowAddGrid and EMCDeepAddGrid point at
            // the same files as EMCShallowGridPath and EMCDeepGridPath. Grid entries with an empty
            // FilePath carry only a checked flag and an entry value.
            var result = new LayerPrepDto()
            {
                LayerPrepLogger = layerPrepLogger,
                LowMemoryMode = false,
                ProcessorInformation = new ProcessorInformation { NumPhysicalProcessors = 1, NumCores = 14, NumLogicalProcessors = 20, InstalledGBMemory = 64, AssemblyVersion = "3.88.1599.0" },
                DepressionsCheckResult = "NOT SURE YET",
                DepressionsCheckValue = 0.3,
                GKFieldFolderPath = filePath,
                EMCShallowGridPath = Path.Combine(mapsDataPath, "EC Shallow.grd"),
                EMCDeepGridPath = Path.Combine(mapsDataPath, "EC Deep.grd"),
                LidarGridPath = Path.Combine(mapsDataPath, "Elevation.grd"),
                LidarMaskGridPath = Path.Combine(mapsDataPath, "Mask.grd"),
                DepressionsGridFile = { FilePath = Path.Combine(watershedLayersPath, "Depressions.grd") },
                FlowAccumulationGridFile = { FilePath = Path.Combine(watershedLayersPath, "FlowAccumulation-Main.grd") },

                ShapeFilePath = Path.Combine(mapsDataPath, "Home qtr bnd 2021.shp"),
                NominalArea = 130,
                GPSArea = 102.6,
                BillingMethod = "All",
                BillingArea = 102.6,
                DemoArea = 0,
                NewGPSAcres = 0,
                PreviousArea = 0,
                BreakPoint = 0,
                SelectedLidarTopographyExportLandformGridClassification = "LM Features", //  // "LM Features"; "PV Features"
                ShallowAndDeepGridBlendChosen = "Both Grids", // "EC Deep Only";  "EC Shallow Only"; "Both Grids"
                LidarAlternativeGridType = "LM2 Features",
                LidarAlternativeGridFileName = "BRANELOR2.grd",
                EMCShallowAverageGrid = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 1, WillBeSaved = false },
                EMCShallowAddGrid = new LayerPrepGridDto { FilePath = Path.Combine(mapsDataPath, "EC Shallow.grd"), Description = "", IsChecked = false, EntryValue = 0, WillBeSaved = true },
                EMCShallowEmcDeepMergeRLTFillSaveGrid = new LayerPrepGridDto { FilePath = Path.Combine(modDataPath, "Salinity.grd"), Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },
                EMCDeepAverageGrid = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 1, WillBeSaved = true },
                EMCDeepAddGrid = new LayerPrepGridDto { FilePath = Path.Combine(mapsDataPath, "EC Deep.grd"), Description = "", IsChecked = false, EntryValue = 0, WillBeSaved = true },
                EMCShallowEmcDeepMergeSaveGrid = new LayerPrepGridDto { FilePath = Path.Combine(mapsDataPath, "EMC.grd"), Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },

                LidarLMRExportLandformGridSaveGrid = new LayerPrepGridDto { FilePath = Path.Combine(topoModellerPath, "E.BRANELOR.grd"), Description = "", IsChecked = false, EntryValue = 0, WillBeSaved = true },
                LidarLMRExportLandformAlternativeGrid = new LayerPrepGridDto { FilePath = Path.Combine(topoModellerPath, "E.BRANELOR2.grd"), Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },
                LidarLMRExportLandformAlternativeRepeatGrid = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 10, WillBeSaved = true },
                EMCShallowEmcDeepMergeGrid = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },
                LidarLMRExportLandformRepeatGrid = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 10, WillBeSaved = true },
                LidarLMRExportLandformAlternativeRepeatSaveGrid = new LayerPrepGridDto { FilePath = Path.Combine(topoModellerPath, "BRANELOR2.grd"), Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },
                LidarGridLMRExportLandformRepeatSaveGrid = new LayerPrepGridDto { FilePath = Path.Combine(topoModellerPath, "BRANELOR.grd"), Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },

                OverlayEMCLMFSalinitySave = new LayerPrepGridDto { FilePath = Path.Combine(modDataPath, "EMCModLM.grd"), Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },
                OverlayEMCLMFSalinity = new LayerPrepGridDto { FilePath = string.Empty, Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },
                OverlayEMCLMF = new LayerPrepGridDto { FilePath = string.Empty, Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },
                OverlayEMCFAMDepressionsSalinity = new LayerPrepGridDto { FilePath = Path.Combine(modDataPath, "EMCMod.grd"), Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },
                OverlayEMCFAMDepressions = new LayerPrepGridDto { FilePath = string.Empty, Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true },

                EMCShallowEmcDeepMergeRLTGrid = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 0.1F, WillBeSaved = true },

                LidarLMRExportLandformRepeatSmoothGridCheckbox = true,
                LidarLMRExportLandformRepeatSmoothGridRadius = 5,

                EMCShallowEmcDeepMergeGridBasePercentage = 60,
                EMCShallowEmcDeepMergeGridOverlayPercentage = 40,
                LidarLMRExportLandformAlternativeRepeatSmoothGridCheckbox = true,
                LidarLMRExportLandformAlternativeRepeatSmoothGridRadius = 5,
                GenerateTopography = true,
                LMRGenerateWatersheds = "YES",
            };
            // Must run before DestinationGrids is built, because the list reads HomogenizeFillSave
            // from the four groups and would otherwise hold whatever those properties held on a
            // new LayerPrepDto. The loaders also assign into existing group objects, so
            // LayerPrepDto must create them. The list that follows has a capacity and count of 14.
            // It takes every grid entry given a non-empty FilePath in this class, including the
            // unchecked BRANELOR21.5.grd save, and none with an empty path.
            LoadRHSConfiguration(modDataPath, result);
            //RHFS
            result.DestinationGrids = new List<LayerPrepGridDto>(14)
            {
                result.EMCShallowAddGrid,
                result.EMCShallowEmcDeepMergeRLTFillSaveGrid,
                result.EMCDeepAddGrid,
                result.EMCShallowEmcDeepMergeSaveGrid,
                result.LidarLMRExportLandformGridSaveGrid,
                result.LidarLMRExportLandformAlternativeGrid,
                result.LidarLMRExportLandformAlternativeRepeatSaveGrid,
                result.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillSave,
                result.LidarGridLMRExportLandformRepeatSaveGrid,
                result.LidarLMRExportLandformRepeatRGTGrid_RHFS.HomogenizeFillSave,
                result.DepressionsSparseRLTGrid_RHFS.HomogenizeFillSave,
                result.FamSparseRLT_RHFS.HomogenizeFillSave,
                result.OverlayEMCLMFSalinitySave,
                result.OverlayEMCFAMDepressionsSalinity,
            };
            // Paths only; no grid data is loaded into the returned object.
            return result;
        }
        /// <summary>
        /// Each group loader fills the same five steps, Remove, RemoveHomogenize,
        /// RemoveHomogenizeFill, HomogenizeFillFill and HomogenizeFillSave, and only the save step
        /// gets a file path, under ModData.
        /// </summary>
        private static void LoadDepressionsSparseRLTGrid_RHFS(string modDataPath, LayerPrepDto config)
        {
            // Depressions use the smallest Remove entry value of the four groups, 0.1; the others
            // use 10, 1.5 and 1.35.
            config.DepressionsSparseRLTGrid_RHFS.Remove = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 0.1F, WillBeSaved = true };
            config.DepressionsSparseRLTGrid_RHFS.RemoveHomogenize = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 2.5F, WillBeSaved = true };
            // RemoveHomogenizeFill is 3 here and in both landform groups; only the FA group uses
            // 5.
            config.DepressionsSparseRLTGrid_RHFS.RemoveHomogenizeFill = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 3, WillBeSaved = true };
            // HomogenizeFillFill is unchecked in all four groups.
            config.DepressionsSparseRLTGrid_RHFS.HomogenizeFillFill = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = false, EntryValue = 0, WillBeSaved = true };
            // Saved as DepressionsFilled.grd in ModData, separate from Depressions.grd under
            // WatershedLayers.
            config.DepressionsSparseRLTGrid_RHFS.HomogenizeFillSave = new LayerPrepGridDto { FilePath = Path.Combine(modDataPath, "DepressionsFilled.grd"), Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true };
        }
        /// <summary>
        /// Same five steps for the FA group, whose save file is FA-Main.grd.
        /// </summary>
        private static void LoadFamSparseRLT_RHFS(string modDataPath, LayerPrepDto config)
        {
            config.FamSparseRLT_RHFS.Remove = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 10F, WillBeSaved = true };
            config.FamSparseRLT_RHFS.RemoveHomogenize = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 2.5F, WillBeSaved = true };
            config.FamSparseRLT_RHFS.RemoveHomogenizeFill = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 5, WillBeSaved = true };
            // Unchecked like the other groups' HomogenizeFillFill, but with entry value 5 where
            // the rest use 0.
            config.FamSparseRLT_RHFS.HomogenizeFillFill = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = false, EntryValue = 5, WillBeSaved = true };
            // FA-Main.grd goes to ModData, apart from FlowAccumulation-Main.grd under
            // WatershedLayers.
            config.FamSparseRLT_RHFS.HomogenizeFillSave = new LayerPrepGridDto { FilePath = Path.Combine(modDataPath, "FA-Main.grd"), Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true };
        }
        /// <summary>
        /// Group for the alternative landform output, saved as BRANELOR21.5.grd in ModData.
        /// </summary>
        private static void LoadLidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS(string modDataPath, LayerPrepDto config)
        {
            config.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.Remove = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 1.5F, WillBeSaved = true };
            config.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenize = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 2.5F, WillBeSaved = true };
            config.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.RemoveHomogenizeFill = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 3, WillBeSaved = true };
            config.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillFill = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = false, EntryValue = 0, WillBeSaved = true };
            // The only group save step left unchecked; it is still listed in DestinationGrids.
            config.LidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS.HomogenizeFillSave = new LayerPrepGridDto { FilePath = Path.Combine(modDataPath, "BRANELOR21.5.grd"), Description = "", IsChecked = false, EntryValue = 0, WillBeSaved = true };
        }
        /// <summary>
        /// Group for the main landform output, saved as BRANELOR1.35.grd in ModData.
        /// </summary>
        private static void LoadLidarLMRExportLandformRepeatRGTGrid_RHFS(string modDataPath, LayerPrepDto config)
        {
            // EntryValue 1.35 is a double literal while the others use F. It matches the
            // BRANELOR1.35.grd file name, as 1.5 matches BRANELOR21.5.grd.
            config.LidarLMRExportLandformRepeatRGTGrid_RHFS.Remove = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 1.35, WillBeSaved = true };
            // RemoveHomogenize is 2.5 in all four groups.
            config.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenize = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 2.5F, WillBeSaved = true };
            config.LidarLMRExportLandformRepeatRGTGrid_RHFS.RemoveHomogenizeFill = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = true, EntryValue = 3, WillBeSaved = true };
            config.LidarLMRExportLandformRepeatRGTGrid_RHFS.HomogenizeFillFill = new LayerPrepGridDto { FilePath = "", Description = "", IsChecked = false, EntryValue = 0, WillBeSaved = true };
            config.LidarLMRExportLandformRepeatRGTGrid_RHFS.HomogenizeFillSave = new LayerPrepGridDto { FilePath = Path.Combine(modDataPath, "BRANELOR1.35.grd"), Description = "", IsChecked = true, EntryValue = 0, WillBeSaved = true };
        }

        /// <summary>
        /// Each loader writes only its own group, so their order does not matter; all four must
        /// finish before DestinationGrids reads their save steps.
        /// </summary>
        private static void LoadRHSConfiguration(string modDataPath, LayerPrepDto config)
        {
            LoadLidarLMRExportLandformRepeatRGTGrid_RHFS(modDataPath, config);
            LoadLidarLMRExportLandformAlternativeRepeatRGTGrid_RHFS(modDataPath, config);
            LoadDepressionsSparseRLTGrid_RHFS(modDataPath, config);
            LoadFamSparseRLT_RHFS(modDataPath, config);
        }
    }
}
