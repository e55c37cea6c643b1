/*
 * Turns an elevation grid into LandMapR outputs. The elevation values are smoothed twice, first
 * with a Gaussian kernel and then with a radius-based grid smooth, and the smoothed grid goes
 * through TopographyModelRunner. CreateLandFormsMapForElevationGrid runs the topography process
 * and passes the result to ExportLandFormsMap. That method writes one landform grid, keeps a copy
 * of its files, cleans and optionally masks the grid, and saves it back to the same path.
 * CreateRawLandMapRMapsForElevationGrid instead asks the runner for every grid/table pair listed
 * by GetFullLandMapRMapSet and writes them under a RawLandMapR subfolder. Both public methods
 * share the smoothing helper and build a new runner on each call.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.LandMapRLibrary;
using CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep.StandAlone;
using CropRecordsSwatMapsVectorized;
using JalmeDor.Core.GIS.Rasters.ArtifactRemovers;
using CropRecordsPCL.SwatMaps.WorkFlow;
using CropRecordsPCL.Helper.MessageBox;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.GIS.SurferGrid;
using System.IO;

namespace JalmeDor.Core.GIS.MapCreators;

/// <summary>
/// Generator for LandMapR landform maps from DEM grid files using the LandMapR TopographyModeller.
/// </summary>
public static class LandMapRLandFormsMapGenerator
{

  /// <summary>
  /// Creates a landform map for the provided grid coordindates
  /// </summary>
  public static void CreateLandFormsMapForElevationGrid(GrdFile elevationGrdFile, GrdFile mask, TopographyModeller_Wrapper_Factory topographyModellerWrapperFactory,
                                                        TopographyModellerDataLandFormExport topographyModellerDataLandFormExport, string mapCode, string exportFolder, int upDownSlopeCellCount = 3)
  {

    // The smoothing helper overwrites elevationGrdFile's value array for a while and then restores
    // it, so the landform process works only on the returned smoothed Grid.
    Grid grid = GetTwoPhaseGuassianStandardSmoothedGrid(elevationGrdFile);
    //Smooth grid in preparation for landforms creation.


    MessageBoxWrapper_AnswerYes mb = new MessageBoxWrapper_AnswerYes();
    // The runner is built anew on each call from the supplied factory and a
    // MessageBoxWrapper_AnswerYes instance.
    TopographyModelRunner topographyModelRunner = new TopographyModelRunner(topographyModellerWrapperFactory, mb);

    // upDownSlopeCellCount goes straight to the topography process and is 3 when the caller omits
    // it.
    TopographyModellerData tmd = topographyModelRunner.RunTopographyProcess(grid, upDownSlopeCellCount);

    ExportLandFormsMap(tmd, mask, topographyModellerDataLandFormExport, mapCode, exportFolder);
  }


  /// <summary>
  /// Writes the landform grid to exportFolder and copies its files into LM_Code_Original, then
  /// reloads, cleans, optionally masks and resaves the grid at the same path.
  /// </summary>
  private static void ExportLandFormsMap(TopographyModellerData tmd, GrdFile mask, TopographyModellerDataLandFormExport topographyModellerDataLandFormExport, string mapCode, string exportFolder)
  {
    // Only spaces are replaced, so "North Field" becomes the file name "North_Field.grd"; any
    // other character passes through unchanged.
    string mapCodeSanitized = mapCode.Replace(" ", "_"); //no spaces!


    // The exporter receives the unsanitized mapCode, so spaces still reach it; the sanitized form
    // is used only to build file names.
    Grid gridLandform = topographyModellerDataLandFormExport.ExportLandForm(tmd, mapCode, 0);

    string gridFileName = mapCodeSanitized + ".grd";
    string gridFilePath = Path.Combine(exportFolder, gridFileName);

    GridSaver.SaveGrid(gridLandform, gridFilePath, true);

    // These two values recover exportFolder and the sanitized name from the saved path; for
    // example "out/North_Field.grd" gives "out" and "North_Field".
    string folderLocation = Path.GetDirectoryName(gridFilePath);
    string gridName = Path.GetFileNameWithoutExtension(gridFilePath);

    string lmCodeOriginalFolder = Path.Combine(folderLocation, "LM_Code_Original");
    // CreateDirectory does nothing when the folder already exists, so repeated exports into the
    // same folder reuse it.
    Directory.CreateDirectory(lmCodeOriginalFolder);

    // The copies are taken before artifact removal and masking. LM_Code_Original therefore keeps
    // the grid as first saved, while the file at gridFilePath is later overwritten with the
    // cleaned version.
    string[] filesToMove = new string[]
    {
           Path.Combine(folderLocation, gridName + Path.GetExtension(gridFilePath)),
           Path.Combine(folderLocation, gridName + ".COL_TAB"),
           Path.Combine(folderLocation, gridName + ".gdw")
    };

    foreach (string sourceFile in filesToMove)
    {
      // A missing companion file is only logged, and the loop moves on to the next one.
      if (File.Exists(sourceFile))
      {
        string fileName = Path.GetFileName(sourceFile);
        string destinationPath = Path.Combine(lmCodeOriginalFolder, fileName);

        // The true flag overwrites a copy left by an earlier export with the same name.
        File.Copy(sourceFile, destinationPath, true);
        Console.WriteLine($"Copied: {sourceFile} -> {destinationPath}");
      }
      else
      {
        Console.WriteLine($"Warning: File not found: {sourceFile}");
      }
    }

    // The grid is reloaded from disk as a GrdFile because the artifact remover, the masker and the
    // saver all take a GrdFile rather than a Grid.
    GrdFile landFormsGrd = new GrdFile(gridFilePath, true);

    LandMapRArtifactRemover.RemoveLandMapRArtifacts(landFormsGrd);

    // With a null mask the cleaned grid is saved unmasked.
    if (mask != null)
      GrdFileMasker.MaskGrdFile(landFormsGrd, mask);

    // Saving to gridFilePath replaces the files just copied aside, so the cleaned result and the
    // copied originals end up side by side.
    GrdFileSaver.SaveAllComponents(landFormsGrd, gridFilePath);
  }


  /// <summary>
  /// Creates a set of raw, "as is" LandMapR ColTab encoded map exports from provided grid
  /// </summary>
  public static void CreateRawLandMapRMapsForElevationGrid(GrdFile elevationGrdFile, GrdFile mask,
                                                           TopographyModeller_Wrapper_Factory topographyModellerWrapperFactory,
                                                           string outputFolder)
  {

    // Uses the same two-pass smoothing as the landform path, so raw outputs and landform maps
    // start from the same smoothed surface.
    Grid grid = GetTwoPhaseGuassianStandardSmoothedGrid(elevationGrdFile);

    MessageBoxWrapper_AnswerYes mb = new MessageBoxWrapper_AnswerYes();
    TopographyModelRunner topoRunner = new TopographyModelRunner(topographyModellerWrapperFactory, mb);

    //Generate the desired maps:
    List<(string gridName, string tableName)> mapsToGenerate = GetFullLandMapRMapSet(); 

    // All outputs go into a RawLandMapR subfolder of outputFolder, and the mask is handed to the
    // runner unchanged, null included.
    topoRunner.RunOnDemandMapGeneration(grid, mask, mapsToGenerate, Path.Combine(outputFolder, "RawLandMapR"));
  }

  /// <summary>
  /// Returns a new Grid smoothed in two passes. The input's value array is changed during the work
  /// and set back from a clone before returning.
  /// </summary>
  private static Grid GetTwoPhaseGuassianStandardSmoothedGrid(GrdFile elevationGrdFile)
  {
    Grid initiallySmoothedGrid = null;
    using (DisposableTempFilesFolder tempFilesFolder = new DisposableTempFilesFolder())
    {
      CropRecordsPCL.TD.FloatMap floatmap = elevationGrdFile.Map;
      // The clone is a snapshot of the original elevations, taken before the array is overwritten
      // below.
      float[] swatDemMapVals = (float[])floatmap.GetMapValues().Clone();

      int kernelSize = 7;
      float[] mapVals = floatmap.GetMapValues();
      // A 7 by 7 Gaussian kernel with a spread of 7 / 2 = 3.5.
      float[,] kernel = SmoothingKernelCreators.CreateGaussianKernel(kernelSize, kernelSize / 2f);

      // The null value from Utils.NullValueFloat is passed so the smoother can tell empty cells
      // apart from real elevations.
      float[] deJaggedValues = MapSmoothers.Smooth(mapVals, floatmap.Width, floatmap.Height, kernel, Utils.NullValueFloat());

      // The result is written into mapVals, the array obtained from the map, before
      // elevationGrdFile is saved, so the save below writes smoothed values rather than the
      // originals.
      Array.Copy(deJaggedValues, mapVals, deJaggedValues.Length);

      string initialSmoothPath = Path.Combine(tempFilesFolder.FolderPath, "SmoothedElevation.grd");
      // The first-pass values reach the second pass through a file in the temporary folder, which
      // is removed when the using block ends.
      GrdFileSaver.SaveAllComponents(elevationGrdFile, initialSmoothPath);

      // The second-pass window is three cells on each axis in map units; for example an X
      // resolution of 5 gives a span of 15.
      Grid g = GridLoader.LoadGridFromFile(initialSmoothPath);
      //second pass of smoothing, additive smooth, 3 values radius < - don't double smooth a value
      initiallySmoothedGrid = GridSmoother.CloneAndSmoothXByX(g, true, 3 * g.XResolution, 3 * g.YResolution);

      // Copies back the snapshot taken at the start, so elevationGrdFile keeps its original
      // elevations.
      Array.Copy(swatDemMapVals, mapVals, deJaggedValues.Length);
    }

    return initiallySmoothedGrid;
  }


  /// <summary>
  /// Lists every (grid, table) pair requested for raw export, building a new list on each call.
  /// Pit, IPit, Pond and Fill request the same tables, as do Dem and IDem, and Vold repeats Mold's
  /// tables with SeqNo added.
  /// </summary>
  private static List<(string gridName, string tableName)> GetFullLandMapRMapSet()
  {
    return new List<(string gridName, string tableName)>
    {
        ("CondensedLSMFuzzyClasses", "Missing"),
        ("CondensedLSMFuzzyClasses", "MaxClass"),
        ("CondensedLSMFuzzyClasses", "MaxCode"),
        ("CondensedLSMFuzzyClasses", "MaxValue"),
        ("CondensedLSMFuzzyClasses", "IDNo"),
        ("CondensedLSMFuzzyClasses", "LandForms4Code"),

        ("Dem", "Elev"),
        ("Dem", "Ddir"),
        ("Dem", "Drec"),
        ("Dem", "Upslope"),
        ("Dem", "ShedNo"),
        ("Dem", "ShedNow"),
        ("Dem", "Missing"),
        ("Dem", "Edge"),
        ("Dem", "Vol2Fl"),
        ("Dem", "Mm2fl"),
        ("Dem", "PArea"),

        ("Fill", "ShedNo"),
        ("Fill", "Edge"),
        ("Fill", "Final"),
        ("Fill", "EndPit"),
        ("Fill", "ShedArea"),
        ("Fill", "PitRow"),
        ("Fill", "PitCol"),
        ("Fill", "PitRec"),
        ("Fill", "PitElev"),
        ("Fill", "PourElev"),
        ("Fill", "PreVol"),
        ("Fill", "PitVol"),
        ("Fill", "Varatio"),
        ("Fill", "PitArea"),
        ("Fill", "DrainsTo"),
        ("Fill", "NextPit"),
        ("Fill", "Becomes"),
        ("Fill", "Removed"),
        ("Fill", "InRow"),
        ("Fill", "InColumn"),
        ("Fill", "InRec"),
        ("Fill", "InElev"),
        ("Fill", "OutRow"),
        ("Fill", "OutCol"),
        ("Fill", "OutRec"),
        ("Fill", "OutElev"),
        ("Fill", "Stage"),
        ("Fill", "Visited"),

        ("FormAll", "Slope"),
        ("FormAll", "Aspect"),
        ("FormAll", "Prof"),
        ("FormAll", "Plan"),
        ("FormAll", "QArea"),
        ("FormAll", "QWETI"),
        ("FormAll", "LNQArea"),
        ("FormAll", "NewAsp"),

        ("IDem", "Elev"),
        ("IDem", "Ddir"),
        ("IDem", "Drec"),
        ("IDem", "Upslope"),
        ("IDem", "ShedNo"),
        ("IDem", "ShedNow"),
        ("IDem", "Missing"),
        ("IDem", "Edge"),
        ("IDem", "Vol2Fl"),
        ("IDem", "Mm2fl"),
        ("IDem", "PArea"),

        ("IPit", "ShedNo"),
        ("IPit", "Edge"),
        ("IPit", "Final"),
        ("IPit", "EndPit"),
        ("IPit", "ShedArea"),
        ("IPit", "PitRow"),
        ("IPit", "PitCol"),
        ("IPit", "PitRec"),
        ("IPit", "PitElev"),
        ("IPit", "PourElev"),
        ("IPit", "PreVol"),
        ("IPit", "PitVol"),
        ("IPit", "Varatio"),
        ("IPit", "PitArea"),
        ("IPit", "DrainsTo"),
        ("IPit", "NextPit"),
        ("IPit", "Becomes"),
        ("IPit", "Removed"),
        ("IPit", "InRow"),
        ("IPit", "InColumn"),
        ("IPit", "InRec"),
        ("IPit", "InElev"),
        ("IPit", "OutRow"),
        ("IPit", "OutCol"),
        ("IPit", "OutRec"),
        ("IPit", "OutElev"),
        ("IPit", "Stage"),
        ("IPit", "Visited"),

        ("Len", "L2PIT"),
        ("Len", "L2PEAK"),
        ("Len", "LPIT2PEAK"),
        ("Len", "PPIT2PEAKL"),
        ("Len", "L2STR"),
        ("Len", "L2DIV"),
        ("Len", "LSTR2DIV"),
        ("Len", "PSTR2DIVL"),

        ("Mold", "Ddir"),
        ("Mold", "Drec"),
        ("Mold", "Upslope"),
        ("Mold", "ShedNow"),
        ("Mold", "Stage"),
        ("Mold", "Urec"),
        ("Mold", "DsArea"),
        ("Mold", "Varatio"),

        ("Pit", "ShedNo"),
        ("Pit", "Edge"),
        ("Pit", "Final"),
        ("Pit", "EndPit"),
        ("Pit", "ShedArea"),
        ("Pit", "PitRow"),
        ("Pit", "PitCol"),
        ("Pit", "PitRec"),
        ("Pit", "PitElev"),
        ("Pit", "PourElev"),
        ("Pit", "PreVol"),
        ("Pit", "PitVol"),
        ("Pit", "Varatio"),
        ("Pit", "PitArea"),
        ("Pit", "DrainsTo"),
        ("Pit", "NextPit"),
        ("Pit", "Becomes"),
        ("Pit", "Removed"),
        ("Pit", "InRow"),
        ("Pit", "InColumn"),
        ("Pit", "InRec"),
        ("Pit", "InElev"),
        ("Pit", "OutRow"),
        ("Pit", "OutCol"),
        ("Pit", "OutRec"),
        ("Pit", "OutElev"),
        ("Pit", "Stage"),
        ("Pit", "Visited"),

        ("Pond", "ShedNo"),
        ("Pond", "Edge"),
        ("Pond", "Final"),
        ("Pond", "EndPit"),
        ("Pond", "ShedArea"),
        ("Pond", "PitRow"),
        ("Pond", "PitCol"),
        ("Pond", "PitRec"),
        ("Pond", "PitElev"),
        ("Pond", "PourElev"),
        ("Pond", "PreVol"),
        ("Pond", "PitVol"),
        ("Pond", "Varatio"),
        ("Pond", "PitArea"),
        ("Pond", "DrainsTo"),
        ("Pond", "NextPit"),
        ("Pond", "Becomes"),
        ("Pond", "Removed"),
        ("Pond", "InRow"),
        ("Pond", "InColumn"),
        ("Pond", "InRec"),
        ("Pond", "InElev"),
        ("Pond", "OutRow"),
        ("Pond", "OutCol"),
        ("Pond", "OutRec"),
        ("Pond", "OutElev"),
        ("Pond", "Stage"),
        ("Pond", "Visited"),

        ("RelzAll", "SeqNo"),
        ("RelzAll", "Z2ST"),
        ("RelzAll", "Z2CR"),
        ("RelzAll", "Z2PIT"),
        ("RelzAll", "Z2PEAK"),
        ("RelzAll", "Z2TOP"),
        ("RelzAll", "ZCR2ST"),
        ("RelzAll", "ZPIT2PEAK"),
        ("RelzAll", "ZTOP2PIT"),
        ("RelzAll", "PCTZ2ST"),
        ("RelzAll", "PCTZ2PIT"),
        ("RelzAll", "PCTZ2TOP"),
        ("RelzAll", "PMIN2MAX"),
        ("RelzAll", "N2ST"),
        ("RelzAll", "N2CR"),
        ("RelzAll", "N2PEAK"),

        ("Vold", "SeqNo"),
        ("Vold", "Ddir"),
        ("Vold", "Drec"),
        ("Vold", "Upslope"),
        ("Vold", "ShedNow"),
        ("Vold", "Stage"),
        ("Vold", "Urec"),
        ("Vold", "DsArea"),
        ("Vold", "Varatio")
    };
  }






}
