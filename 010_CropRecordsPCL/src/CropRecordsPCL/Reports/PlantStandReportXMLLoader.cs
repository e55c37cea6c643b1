/*
 * Turns a stored plant stand report into report pages for serialization. LoadReport builds the
 * whole PlantStandReportXML at once, while LoadReportObservation yields pages lazily. Both pass
 * each observation to LoadPlantStandReportObservationXML, along with the injected device user and
 * a temp directory taken from a new report object. That method reads the farm, field, planting and
 * user contact and copies the logo, field sketch and five zone images into the temp directory at
 * fixed millimetre sizes. ReportsHelper placeholders stand in for missing images, and areas, dates
 * and plant stand values are formatted as strings.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports;

[SRDISingleton]
public class PlantStandReportXMLLoader
{
    private ITempDirectoryPaths _tempDirectoryPaths;
    private IClientDeviceUser _clientDeviceUser;
    private ReportsHelper _reportsHelper;

    public PlantStandReportXMLLoader(ITempDirectoryPaths tempDirectoryPaths, IClientDeviceUser clientDeviceUser, ReportsHelper reportsHelper)
    {
        _tempDirectoryPaths = tempDirectoryPaths;
        _clientDeviceUser = clientDeviceUser;
        _reportsHelper = reportsHelper;
    }

    /// <summary>
    /// Builds every page eagerly, one per observation, in the order IPlantStandReportObservations
    /// returns them. An empty observation list gives a report with no pages.
    /// </summary>
    public PlantStandReportXML LoadReport(IPlantStandReport plantStandReport)
    {
        // The injected temp paths go onto the report before the loop reads
        // reportData.TempDirectoryPath, which is the destination of every page's image copies.
        PlantStandReportXML reportData = new PlantStandReportXML { TempDirectoryPaths = _tempDirectoryPaths };

        foreach (IPlantStandReportObservation iPlantStandReportObservation in plantStandReport.IPlantStandReportObservations())
        {
            PlantStandReportObservationXML plantStandReportObservationXml = LoadPlantStandReportObservationXML(plantStandReport, iPlantStandReportObservation, _clientDeviceUser, reportData.TempDirectoryPath);
            reportData.Pages.Add(plantStandReportObservationXml);
        }

        return reportData;
    }

    /// <summary>
    /// Fills one page from the report's farm, the observation's field and plant stand observation,
    /// and the given user's contact. Every image slot follows the same steps. The stored file is
    /// copied into tempDirectoryPath when it exists in the database, and a fresh placeholder JPG is
    /// used when no file exists at the resulting path. A null or empty result then becomes "", and
    /// backslashes become forward slashes.
    /// </summary>
    public PlantStandReportObservationXML LoadPlantStandReportObservationXML(IPlantStandReport plantStandReport, IPlantStandReportObservation plantStandReportObservation, IClientDeviceUser clientDeviceUser, string tempDirectoryPath)
    {
        PlantStandReportObservationXML PlantStandReportObservationXml = new PlantStandReportObservationXML();

        IFarm iFarm = plantStandReport.IFarm;
        IField iField = plantStandReportObservation.IField;
        // The farm's unit heading is both the label shown and the target unit for the field's
        // nominal and GPS areas. Both are converted from the field's own unit, rounded to two
        // places and printed without trailing zeros, so 12.50 prints as "12.5" and 40.00 as "40".
        PlantStandReportObservationXml.AcresUnit = AcresConverter.AcresUnitHeading(iFarm.AcresUnit);
        PlantStandReportObservationXml.Acres = Math.Round(AcresConverter.ConvertUnits(iField.AcresNominal, iField.AcresUnit, PlantStandReportObservationXml.AcresUnit), 2).ToString("0.##");
        PlantStandReportObservationXml.AcresGPS = Math.Round(AcresConverter.ConvertUnits(iField.AcresGPS, iField.AcresUnit, PlantStandReportObservationXml.AcresUnit), 2).ToString("0.##");

        PlantStandReportObservationXml.LandLocation = iField.LandLocation;

        PlantStandReportObservationXml.ReportHeader.FarmName = iFarm.FarmName;
        PlantStandReportObservationXml.ReportHeader.FieldName = iField.FieldName;

        IPlantStandObservation iPlantStandObservation = plantStandReportObservation.IPlantStandObservation;
        ICropPlanting iCropPlanting = iPlantStandObservation.ICropPlanting;

        // With a planting description the crop reads "<crops and varieties> - <description>"; a
        // null or empty description leaves only the crops and varieties.
        PlantStandReportObservationXml.Crop =
            (!string.IsNullOrEmpty(iCropPlanting.PlantingDescription)) ?
            iCropPlanting.CropsAndVarietiesPlantedString() + " - " + iCropPlanting.PlantingDescription :
            iCropPlanting.CropsAndVarietiesPlantedString();

        IContact iContact = clientDeviceUser.IContact();
        IFileReference iFileReference = iContact.ILogoFileReference();
        if (iFileReference != null && iFileReference.ExistsInDatabase)
        {
            PlantStandReportObservationXml.ReportHeader.ConsultantLogo = iFileReference.CopyToTemporaryFile(tempDirectoryPath);
        }
        // File.Exists is false for the empty default, for null and for a failed copy, so each of
        // those falls back to a placeholder. The placeholder itself is "" if extraction fails, and
        // the check below guarantees a non-null string for Replace.
        if (!File.Exists(PlantStandReportObservationXml.ReportHeader.ConsultantLogo))
        {
            PlantStandReportObservationXml.ReportHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
        }
        if (string.IsNullOrEmpty(PlantStandReportObservationXml.ReportHeader.ConsultantLogo))
        {
            PlantStandReportObservationXml.ReportHeader.ConsultantLogo = "";
        }
        // Every image path ends up with forward slashes, the same form FOPCompatiblePath produces.
        PlantStandReportObservationXml.ReportHeader.ConsultantLogo = PlantStandReportObservationXml.ReportHeader.ConsultantLogo.Replace("\\", "/");

        // The print date uses the current culture's long date format. The second consultant line
        // is "cell:" followed directly by the number, with no space.
        PlantStandReportObservationXml.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
        PlantStandReportObservationXml.ReportFooter.ConsultantInfoLine1 = iContact.FullName;
        PlantStandReportObservationXml.ReportFooter.ConsultantInfoLine2 = "cell:" + iContact.Cellular;

        // Observation ticks are taken as UTC, shifted to the farm's local time and printed day
        // first as dd/MM/yyyy.
        PlantStandReportObservationXml.DateScouted = IFarm_Manager.ToFarmLocalTime(
            new System.DateTime(iPlantStandObservation.ObservationDateTicks, System.DateTimeKind.Utc), iFarm).ToString("dd/MM/yyyy");

        // Assigning NotesString also rebuilds the Notes list, one entry per line.
        PlantStandReportObservationXml.NotesString = iPlantStandObservation.Notes;

        // 118 x 48 mm at 96 dpi gives 445.98 x 181.42 pixels, which rounds to 446 x 181. The field
        // sketch is resized to that box in FillOutside mode.
        CRSizeLong pageSize = ReportsHelper.getFOPImageSize(118, 48, 96); //pixels, not points


        IFileReference iFileReference_FieldSketch = iPlantStandObservation.IFieldFileReference;
        if (iFileReference_FieldSketch != null && iFileReference_FieldSketch.ExistsInDatabase)
        {

            PlantStandReportObservationXml.FieldMapPath = IFileReference_Manager.CopyToTemporaryFileResized2(iFileReference_FieldSketch, tempDirectoryPath, pageSize, CRImageResizeMode.FillOutside);
        }
        if (!File.Exists(PlantStandReportObservationXml.FieldMapPath))
        {
            PlantStandReportObservationXml.FieldMapPath = _reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
        }
        if (string.IsNullOrEmpty(PlantStandReportObservationXml.FieldMapPath))
        {
            PlantStandReportObservationXml.FieldMapPath = "";
        }
        PlantStandReportObservationXml.FieldMapPath = PlantStandReportObservationXml.FieldMapPath.Replace("\\", "/");


        //39mm by 63mm
        pageSize = ReportsHelper.getFOPImageSize(39, 63, 96); //pixels, not points  


        // Zones 1 to 5 repeat the field sketch steps, each writing its own MapPath property.
        IFileReference iFileReference_Zone1 = iPlantStandObservation.IFileReferenceZone1;
        if (iFileReference_Zone1 != null && iFileReference_Zone1.ExistsInDatabase)
        {
            PlantStandReportObservationXml.Zone1MapPath = IFileReference_Manager.CopyToTemporaryFileResized2(iFileReference_Zone1, tempDirectoryPath, pageSize, CRImageResizeMode.FillOutside);
        }
        if (!File.Exists(PlantStandReportObservationXml.Zone1MapPath))
        {
            PlantStandReportObservationXml.Zone1MapPath = _reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
        }
        if (string.IsNullOrEmpty(PlantStandReportObservationXml.Zone1MapPath))
        {
            PlantStandReportObservationXml.Zone1MapPath = "";
        }
        PlantStandReportObservationXml.Zone1MapPath = PlantStandReportObservationXml.Zone1MapPath.Replace("\\", "/");


        IFileReference iFileReference_Zone2 = iPlantStandObservation.IFileReferenceZone2;
        if (iFileReference_Zone2 != null && iFileReference_Zone2.ExistsInDatabase)
        {
            PlantStandReportObservationXml.Zone2MapPath = IFileReference_Manager.CopyToTemporaryFileResized2(iFileReference_Zone2, tempDirectoryPath, pageSize, CRImageResizeMode.FillOutside);
        }
        if (!File.Exists(PlantStandReportObservationXml.Zone2MapPath))
        {
            PlantStandReportObservationXml.Zone2MapPath = _reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
        }
        if (string.IsNullOrEmpty(PlantStandReportObservationXml.Zone2MapPath))
        {
            PlantStandReportObservationXml.Zone2MapPath = "";
        }
        PlantStandReportObservationXml.Zone2MapPath = PlantStandReportObservationXml.Zone2MapPath.Replace("\\", "/");

        IFileReference iFileReference_Zone3 = iPlantStandObservation.IFileReferenceZone3;
        if (iFileReference_Zone3 != null && iFileReference_Zone3.ExistsInDatabase)
        {
            PlantStandReportObservationXml.Zone3MapPath = IFileReference_Manager.CopyToTemporaryFileResized2(iFileReference_Zone3, tempDirectoryPath, pageSize, CRImageResizeMode.FillOutside);
        }
        if (!File.Exists(PlantStandReportObservationXml.Zone3MapPath))
        {
            PlantStandReportObservationXml.Zone3MapPath = _reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
        }
        if (string.IsNullOrEmpty(PlantStandReportObservationXml.Zone3MapPath))
        {
            PlantStandReportObservationXml.Zone3MapPath = "";
        }
        PlantStandReportObservationXml.Zone3MapPath = PlantStandReportObservationXml.Zone3MapPath.Replace("\\", "/");

        IFileReference iFileReference_Zone4 = iPlantStandObservation.IFileReferenceZone4;
        if (iFileReference_Zone4 != null && iFileReference_Zone4.ExistsInDatabase)
        {
            PlantStandReportObservationXml.Zone4MapPath = IFileReference_Manager.CopyToTemporaryFileResized2(iFileReference_Zone4, tempDirectoryPath, pageSize, CRImageResizeMode.FillOutside);
        }
        if (!File.Exists(PlantStandReportObservationXml.Zone4MapPath))
        {
            PlantStandReportObservationXml.Zone4MapPath = _reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
        }
        if (string.IsNullOrEmpty(PlantStandReportObservationXml.Zone4MapPath))
        {
            PlantStandReportObservationXml.Zone4MapPath = "";
        }
        PlantStandReportObservationXml.Zone4MapPath = PlantStandReportObservationXml.Zone4MapPath.Replace("\\", "/");

        IFileReference iFileReference_Zone5 = iPlantStandObservation.IFileReferenceZone5;
        if (iFileReference_Zone5 != null && iFileReference_Zone5.ExistsInDatabase)
        {
            PlantStandReportObservationXml.Zone5MapPath = IFileReference_Manager.CopyToTemporaryFileResized2(iFileReference_Zone5, tempDirectoryPath, pageSize, CRImageResizeMode.FillOutside);
        }
        if (!File.Exists(PlantStandReportObservationXml.Zone5MapPath))
        {
            PlantStandReportObservationXml.Zone5MapPath = _reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
        }
        if (string.IsNullOrEmpty(PlantStandReportObservationXml.Zone5MapPath))
        {
            PlantStandReportObservationXml.Zone5MapPath = "";
        }
        PlantStandReportObservationXml.Zone5MapPath = PlantStandReportObservationXml.Zone5MapPath.Replace("\\", "/");

        // The unit must be settled before the zone values are formatted, because
        // FormatPlantStandAvg reads PlantStandUnit to choose the decimals and the suffix. A blank
        // or whitespace unit is replaced by one derived from the planting and the user's company.
        PlantStandReportObservationXml.PlantStandUnit = iPlantStandObservation.PlantStandUnit;
        if (string.IsNullOrWhiteSpace(PlantStandReportObservationXml.PlantStandUnit))
        {
            PlantStandReportObservationXml.PlantStandUnit = IPlantStandObservation_Manager.GetPlantStandUnit(iCropPlanting, clientDeviceUser.IContact().ICompany);
        }

        // A zone or average value of exactly 0 is skipped and stays "" on the page instead of
        // printing as zero.
        if (iPlantStandObservation.PlantStandZone1 != 0)
        {
            PlantStandReportObservationXml.PlantStandZone1 = FormatPlantStandAvg(PlantStandReportObservationXml, iPlantStandObservation.PlantStandZone1);
        }
        if (iPlantStandObservation.PlantStandZone2 != 0)
        {
            PlantStandReportObservationXml.PlantStandZone2 = FormatPlantStandAvg(PlantStandReportObservationXml, iPlantStandObservation.PlantStandZone2);
        }
        if (iPlantStandObservation.PlantStandZone3 != 0)
        {
            PlantStandReportObservationXml.PlantStandZone3 = FormatPlantStandAvg(PlantStandReportObservationXml, iPlantStandObservation.PlantStandZone3);
        }
        if (iPlantStandObservation.PlantStandZone4 != 0)
        {
            PlantStandReportObservationXml.PlantStandZone4 = FormatPlantStandAvg(PlantStandReportObservationXml, iPlantStandObservation.PlantStandZone4);
        }
        if (iPlantStandObservation.PlantStandZone5 != 0)
        {
            PlantStandReportObservationXml.PlantStandZone5 = FormatPlantStandAvg(PlantStandReportObservationXml, iPlantStandObservation.PlantStandZone5);
        }
        if (iPlantStandObservation.PlantStandAvg != 0)
        {
            PlantStandReportObservationXml.PlantStandAvg = FormatPlantStandAvg(PlantStandReportObservationXml, iPlantStandObservation.PlantStandAvg);
        }

        return PlantStandReportObservationXml;
    }

    /// <summary>
    /// Per-acre and per-hectare counts get no decimals and every other unit gets one. "N" groups
    /// digits by the current culture, so 32000.4 with plants/acre prints as "32,000 plants/acre" in
    /// en-US, and 12.34 in another unit prints as "12.3" plus the unit.
    /// </summary>
    private string FormatPlantStandAvg(PlantStandReportObservationXML plantStandReportObservationXml, double value)
    {
        int formatDecimalPlaces =
            (plantStandReportObservationXml.PlantStandUnit == "plants/acre" ||
            plantStandReportObservationXml.PlantStandUnit == "plants/hectare") ? 0 : 1;

        return value.ToString("N" + formatDecimalPlaces) + " " + plantStandReportObservationXml.PlantStandUnit;
    }




    /// <summary>
    /// Lazy counterpart of LoadReport. As an iterator it does nothing until enumerated, then builds
    /// and yields one page per observation, copying each page's images just before handing it out.
    /// Enumerating twice repeats every copy. The report object created here only supplies the temp
    /// directory path.
    /// </summary>
    public IEnumerable<PlantStandReportObservationXML> LoadReportObservation(IPlantStandReport plantStandReport)
    {
        PlantStandReportXML reportData = new PlantStandReportXML { TempDirectoryPaths = _tempDirectoryPaths };

        List<IPlantStandReportObservation> listIPlantStandReportObservation = plantStandReport.IPlantStandReportObservations();

        foreach (IPlantStandReportObservation iPlantStandReportObservation in listIPlantStandReportObservation)
        {
            PlantStandReportObservationXML plantStandReportObservationXml = LoadPlantStandReportObservationXML(plantStandReport, iPlantStandReportObservation, _clientDeviceUser, reportData.TempDirectoryPath);

            yield return plantStandReportObservationXml;
        }
    }
}
