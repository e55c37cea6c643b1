/*
 * Writes numbered diagnostic snapshots of a water-model run into one folder per run.
 * QualeVexDiagnosticsDirectory creates that folder and hands out step numbers. Each writer draws
 * the next step from it and writes a JSON or CSV file named Step_{n}_..., so the file names record
 * the order in which the snapshots were taken. Every writer returns without writing when given a
 * null directory, which lets a caller turn diagnostics off by passing null. Most writers are
 * static extension methods; two are instance classes, one of which delegates to an injected CSV
 * exporter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CropRecordsPCL.Helper.SerializationHelpers;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RenraTec.CSV;

namespace CropRecordsPCL.WaterModel;

public class QualeVexDiagnosticsDirectory
{
    public const string BaseDirectoryPath = @"C:\\JalmeDor\\QualeVex\\Diagnostics";
    public string DiagnosticsDirectoryPath { get; private set; }
    /// <summary>
    /// The counter starts at 0 and only GetNextStep changes it, so the first step handed out is 1.
    /// </summary>
    private int _currentStep = 0;

    public QualeVexDiagnosticsDirectory()
    {
        // Directory.CreateDirectory also creates missing parent folders and does nothing if the
        // folder already exists.
        if (!Directory.Exists(BaseDirectoryPath))
        {
            Directory.CreateDirectory(BaseDirectoryPath);
        }

        // The yyyyMMdd_HHmm format resolves only to the minute. Two instances created within the
        // same minute use the same folder, and because each keeps its own counter, their step
        // numbers can coincide.
        string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmm");
        DiagnosticsDirectoryPath = Path.Combine(BaseDirectoryPath, timestamp);

        Directory.CreateDirectory(DiagnosticsDirectoryPath);
    }

    public int GetNextStep()
    {
        // Pre-increment returns the new value, so successive calls yield 1, 2, 3. The sequence
        // belongs to this instance only.
        return ++_currentStep;
    }
}

public static class QualeVexDiagnosticsDirectory_EvapoTranspirationArgs_Writer
{
    public static void WriteEvapotranspirationArgs(this QualeVexDiagnosticsDirectory qualeVexDiagnosticsDirectory,EvapotranspirationArgs evapotranspirationArgs)
    {
        // The extension method can be called on a null receiver, and this check turns that into a
        // no-op.
        if (qualeVexDiagnosticsDirectory is null)
        {
            return;
        }
        // The resolver is given the two weather property names and decides which properties reach
        // the JSON. Indented output keeps the file readable.
        var settings = new JsonSerializerSettings
        {
            ContractResolver = new IgnorePropertiesResolver(new[]  {"DailyWeather",
                "HourlyWeather"}),
            Formatting = Formatting.Indented
        };
        var evapotranspirationArgsString = JsonConvert.SerializeObject(evapotranspirationArgs, settings);
        // The step is drawn only after serialization succeeds, so a serialization exception leaves
        // the counter unchanged.
        var nextStep = qualeVexDiagnosticsDirectory.GetNextStep();

        string fileToWrite = Path.Combine(qualeVexDiagnosticsDirectory.DiagnosticsDirectoryPath,
            $"Step_{nextStep}_EvapotranspirationArgs.json");
        File.WriteAllText(fileToWrite, evapotranspirationArgsString);
    }
}

public static class QualeVexDiagnosticsDirectory_ProcessGridArgsWriter
{
    public static void WriteProcessGridArgs(this QualeVexDiagnosticsDirectory qualeVexDiagnosticsDirectory,
        HydrologyMaps_Generator_ProcessGrid_Args args)
    {
        if (qualeVexDiagnosticsDirectory is null)
        {
            return;
        }
        // These settings are the defaults, so this file is written without indentation, unlike the
        // other JSON writers here.
        var large = JsonConvert.SerializeObject(args);
        int nextStep = qualeVexDiagnosticsDirectory.GetNextStep();
        string fileToWrite = Path.Combine(qualeVexDiagnosticsDirectory.DiagnosticsDirectoryPath,
            $"Step_{nextStep}_HydrologyMaps_Generator_ProcessGrid_Args.json");
        File.WriteAllText(fileToWrite, large);
    }
}

[SRDISingleton]
public class QualeVexDiagnosticsDirectory_ProcessGridResultsWriter
{
 
    public QualeVexDiagnosticsDirectory_ProcessGridResultsWriter(
    )
    {
    }
    public void WriteProcessGridResultToFile(
        QualeVexDiagnosticsDirectory qualeVexDiagnosticsDirectory,
        ProcessGridResult processGridResult)
    {
        if (qualeVexDiagnosticsDirectory is null)
        {
            return;
        }
        // Because ProcessGridResult uses opt-in serialization, the Grid and DebugMessages are not
        // included in this file.
        var processGridResultJson = JsonConvert.SerializeObject(processGridResult);
        int nextStep = qualeVexDiagnosticsDirectory.GetNextStep();
        string fileToWrite = Path.Combine(qualeVexDiagnosticsDirectory.DiagnosticsDirectoryPath,
            $"Step_{nextStep}_ProcessGridResult.json");
        File.WriteAllText(fileToWrite, processGridResultJson);
    }

}

public static class QualeVexDiagnosticsDirectory_SoilWaterPropertiesWriter
{
    public static void WriteSoilWaterProperties(this QualeVexDiagnosticsDirectory qualeVexDiagnosticsDirectory,
        SoilWaterProperties soilWaterProperties,int zone,double layerDepth__inches)
    {
        if (qualeVexDiagnosticsDirectory is null)
        {
            return;
        }
        var settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented
        };

        var soilWaterPropertiesJSON = JsonConvert.SerializeObject(soilWaterProperties,settings);
        int nextStep = qualeVexDiagnosticsDirectory.GetNextStep();
        // The depth is rounded to whole inches for the file name. For example, 11.8 becomes "12",
        // giving Step_3_depth12_zone2_SoilWaterProperties_.json when the step is 3 and the zone is
        // 2.
        string adjustedLayerDepth = layerDepth__inches.ToString("0");
        string fileToWrite = Path.Combine(qualeVexDiagnosticsDirectory.DiagnosticsDirectoryPath,
            $"Step_{nextStep}_depth{adjustedLayerDepth}_zone{zone}_SoilWaterProperties_.json");
        File.WriteAllText(fileToWrite, soilWaterPropertiesJSON);
    }
}

public static class QualeVexDiagnosticsDirectory_EvapotranspirationDailySnapshotCollectionWriter
{
    public static void WriteEvapotranspirationCollection(this QualeVexDiagnosticsDirectory qualeVexDiagnosticsDirectory,
        EvapotranspirationCollection evapotranspirationCollection)
    {
        if (qualeVexDiagnosticsDirectory is null)
        {
            return;
        }

        var settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented
        };
        // A single step number is shared by all zone files in this call. For example, step 4 with
        // three zones writes Step_4_zone1, Step_4_zone2 and Step_4_zone3. With zero zones no file
        // is written, but the step is still used up.
        int nextStep = qualeVexDiagnosticsDirectory.GetNextStep();
        // Zones are numbered from 1 up to and including NumberOfZones.
        for (int zone = 1; zone <= evapotranspirationCollection.NumberOfZones; zone++)
        {
            string csv = ConvertEvapotranspirationToCSV(evapotranspirationCollection.GetDailyEvapotranspirationsForSingleZone(zone),zone);
            string fileToWrite = Path.Combine(qualeVexDiagnosticsDirectory.DiagnosticsDirectoryPath,
                $"Step_{nextStep}_zone{zone}_DailyProfileEvapotranspirationCollection.csv");
            File.WriteAllText(fileToWrite, csv);
        }
    }

    /// <summary>
    /// Builds one CSV per zone. Each value in a data row is matched to its heading by position
    /// only, so a column added or moved in one list must be added or moved at the same position in
    /// the other.
    /// </summary>
    static string ConvertEvapotranspirationToCSV(List<Evapotranspiration> evapotranspirationCollection,int zone)
    {
        var csv = new CRCSV();
        var headings = new List<string>()
        {
            "Zone",
            "IntervalDateTime",
            "DayNum",
            "DaysSinceSeeding",
            "MaxTemp_degC",
            "MinTemp_degC",
            "Precipitation_mm",
            "WindSpeed_km_per_h",
            "MaxHumidity_percentage",
            "MinHumidity_percentage",
            "SolarRadiation_w_per_m2",
            "Irrigation_mm",
            "TAW_evaporable_zone__mm",
            "AW_evaporable_zone__mm",
            "AW_evaporable_zone__percentage",
            "VMC_evaporable_zone__mm",
            "De__mm",
            "WPe__mm",
            "FCe__mm",
            "TAW_rootzone__mm",
            "AW_rootzone__mm",
            "AW_rootzone__percentage",
            "VMC_rootzone__mm",
            "Dr__mm",
            "WPr__mm",
            "FCr__mm",
            "TAW_potential_rootzone__mm",
            "AW_potential_rootzone__mm",
            "AW_potential_rootzone__percentage",
            "VMC_potential_rootzone__mm",
            "Dpr__mm",
            "WPpr__mm",
            "FCpr__mm",
            "TAW_subsoil__mm",
            "AW_subsoil__mm",
            "AW_subsoil__percentage",
            "VMC_subsoil__mm",
            "Ds__mm",
            "WPs__mm",
            "FCs__mm",
            "Runoff__mm",
            "EffectiveRain__mm",
            "CropGrowthStage",
            "CropHeight__m",
            "KCB__none",
            "KCB",
            "KC_max",
            "FC",
            "FW",
            "FEW",
            "KS",
            "Zr_Max_adjusted__m",
            "Zr__m",
            "KR",
            "KE",
            "ET_ref",
            "E__mm",
            "ETc_adj__mm",
            "T__mm",
            "Pe__mm",
            "Pr__mm",
            "Ppr__mm",
            "Ps__mm",
        };
        csv.AddHeadings(headings);

        foreach (var evapotranspiration in evapotranspirationCollection)
        {
            // If Weather is null, the ?. chain yields null and ?? turns it into an empty cell.
            // Every entry must still have a CurrentCropGrowthStage, because that value is read
            // without a null check. Numbers use default ToString formatting.
            var dataRow = new List<string>()
            {
                zone.ToString() ?? "",
                evapotranspiration.Weather?.IntervalDateTime.ToString() ?? "",
                evapotranspiration.DayNum.ToString() ?? "",
                evapotranspiration.DaysSinceSeeding.ToString() ?? "",
                evapotranspiration.Weather?.MaxTemp_degC.ToString() ?? "",
                evapotranspiration.Weather?.MinTemp_degC.ToString() ?? "",
                evapotranspiration.Weather?.Precipitation_mm.ToString() ?? "",
                evapotranspiration.Weather?.WindSpeed_km_per_h.ToString() ?? "",
                evapotranspiration.Weather?.MaxHumidity_percentage.ToString() ?? "",
                evapotranspiration.Weather?.MinHumidity_percentage.ToString() ?? "",
                evapotranspiration.Weather?.SolarRadiation_w_per_m2.ToString() ?? "",
                evapotranspiration.Weather?.Irrigation_mm.ToString() ?? "",
                evapotranspiration.TAW_evaporable_zone__mm.ToString() ?? "",
                evapotranspiration.AW_evaporable_zone__mm.ToString() ?? "",
                evapotranspiration.AW_evaporable_zone__percent.ToString() ?? "",
                evapotranspiration.VWC_evaporable_zone__mm.ToString() ?? "",
                evapotranspiration.De__mm.ToString() ?? "",
                evapotranspiration.WPe__mm.ToString() ?? "",
                evapotranspiration.FCe__mm.ToString() ?? "",
                evapotranspiration.TAW_rootzone__mm.ToString() ?? "",
                evapotranspiration.AW_rootzone__mm.ToString() ?? "",
                evapotranspiration.AW_rootzone__percent.ToString() ?? "",
                evapotranspiration.VWC_rootzone__mm.ToString() ?? "",
                evapotranspiration.Dr__mm.ToString() ?? "",
                evapotranspiration.WPr__mm.ToString() ?? "",
                evapotranspiration.FCr__mm.ToString() ?? "",
                evapotranspiration.TAW_potential_rootzone__mm.ToString() ?? "",
                evapotranspiration.AW_potential_rootzone__mm.ToString() ?? "",
                evapotranspiration.AW_potential_rootzone__percent.ToString() ?? "",
                evapotranspiration.VWC_potential_rootzone__mm.ToString() ?? "",
                evapotranspiration.Dpr__mm.ToString() ?? "",
                evapotranspiration.WPpr__mm.ToString() ?? "",
                evapotranspiration.FCpr__mm.ToString() ?? "",
                evapotranspiration.TAW_subsoil__mm.ToString() ?? "",
                evapotranspiration.AW_subsoil__mm.ToString() ?? "",
                evapotranspiration.AW_subsoil__percent.ToString() ?? "",
                evapotranspiration.VWC_subsoil__mm.ToString() ?? "",
                evapotranspiration.Ds__mm.ToString() ?? "",
                evapotranspiration.WPs__mm.ToString() ?? "",
                evapotranspiration.FCs__mm.ToString() ?? "",
                evapotranspiration.Runoff__mm.ToString() ?? "",
                evapotranspiration.EffectiveRain__mm.ToString() ?? "",
                evapotranspiration.CurrentCropGrowthStage.stage.ToString() ?? "",
                evapotranspiration.CropHeight__m.ToString() ?? "",
                evapotranspiration.KCB__none.ToString() ?? "",
                evapotranspiration.KCB.ToString() ?? "",
                evapotranspiration.KC_max.ToString() ?? "",
                evapotranspiration.FC.ToString() ?? "",
                evapotranspiration.FW.ToString() ?? "",
                evapotranspiration.FEW.ToString() ?? "",
                evapotranspiration.KS.ToString() ?? "",
                evapotranspiration.Zr_Max_adjusted__m.ToString() ?? "",
                evapotranspiration.Zr__m.ToString() ?? "",
                evapotranspiration.KR.ToString() ?? "",
                evapotranspiration.KE.ToString() ?? "",
                evapotranspiration.ET_ref.ToString() ?? "",
                evapotranspiration.E__mm.ToString() ?? "",
                evapotranspiration.ETc_adj__mm.ToString() ?? "",
                evapotranspiration.T__mm.ToString() ?? "",
                evapotranspiration.Pe__mm.ToString() ?? "",
                evapotranspiration.Pr__mm.ToString() ?? "",
                evapotranspiration.Ppr__mm.ToString() ?? "",
                evapotranspiration.Ps__mm.ToString() ?? "",
            };
            // One row is added per entry, in the list's order, with no sorting or filtering.
            csv.AddRow(dataRow);
        }

        return csv.ToString();
    }
}

[SRDISingleton]
public class QualeVexDiagnosticsDirectory_WeatherDetailsWriter
{

    private readonly HourlyWeatherCollectionCsvExporter _csvExporter;

    public QualeVexDiagnosticsDirectory_WeatherDetailsWriter(
        HourlyWeatherCollectionCsvExporter csvExporter
    )
    {
        // Holding the exporter lets this writer leave CSV layout and file writing to it.
        _csvExporter = csvExporter;
    }

    public void WriteHourlyWeatherCollection(
        QualeVexDiagnosticsDirectory qualeVexDiagnosticsDirectory,
        HourlyWeatherCollection hourlyWeatherCollection,
        string extendedFileName)
    {
        if (qualeVexDiagnosticsDirectory is null)
        {
            return;
        }

        // extendedFileName is inserted just before ".csv". For example, "_A" at step 5 gives
        // Step_5_HourlyWeatherCollection_A.csv.
        int nextStep = qualeVexDiagnosticsDirectory.GetNextStep();
        string fileToWrite = Path.Combine(qualeVexDiagnosticsDirectory.DiagnosticsDirectoryPath,
            $"Step_{nextStep}_HourlyWeatherCollection{extendedFileName}.csv");

        _csvExporter.ExportToCsv(hourlyWeatherCollection, fileToWrite);
    }
}
