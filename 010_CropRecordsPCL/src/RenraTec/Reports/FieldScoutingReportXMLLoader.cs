/*
 * Assembles a complete FieldScoutingReportXML for one scouting report. It chooses the stylesheet
 * resource by report type. It fills the header and footer from the farm and the current device
 * user's contact, loads each field through FieldReportFieldLoader, and sorts the fields. The logo,
 * field maps and note photos are copied into the per-report temp folder that GenericReport
 * creates.
 */
using RenraTec;
using RenraTec.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.IO;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;

#nullable disable
namespace RenraTec.Reports
{
  [SRDISingleton]
  public class FieldScoutingReportXMLLoader
  {
    private ITempDirectoryPaths _tempDirectoryPaths;
    private IClientDeviceUser _clientDeviceUser;
    private IServiceProvider _serviceProvider;
    private ReportsHelper _reportsHelper;

    public FieldScoutingReportXMLLoader(
      ITempDirectoryPaths tempDirectoryPaths,
      IClientDeviceUser clientDeviceUser,
      IServiceProvider serviceProvider,
      ReportsHelper reportsHelper)
    {
      this._tempDirectoryPaths = tempDirectoryPaths;
      this._clientDeviceUser = clientDeviceUser;
      this._serviceProvider = serviceProvider;
      this._reportsHelper = reportsHelper;
    }

    public FieldScoutingReportXML LoadReport(
      IFieldScoutingReport fieldScoutingReport,
      bool includeNotes,
      FieldScoutingReportType fieldScoutingReportType,
      string sortMode = "Sort by Field")
    {
      FieldScoutingReportXML scoutingReportXml = new FieldScoutingReportXML();
      // This must come before any image copy, because this setter is what creates
      // TempDirectoryPath.
      scoutingReportXml.TempDirectoryPaths = this._tempDirectoryPaths;
      IFarm ifarm = fieldScoutingReport.IFarm;
      scoutingReportXml.ReportHeader.FarmName = ifarm.FarmName;
      // Only OriginalWithMap uses FieldScoutingReport.xsl; every other type uses
      // FieldScoutingReport2.xsl.
      if (fieldScoutingReportType == FieldScoutingReportType.OriginalWithMap)
        scoutingReportXml.xslFileResources.Add("FieldScoutingReport/FieldScoutingReport.xsl");
      else
        scoutingReportXml.xslFileResources.Add("FieldScoutingReport/FieldScoutingReport2.xsl");
      IContact contact = this._clientDeviceUser.IContact();
      IFileReference ilogoFileReference = contact.ILogoFileReference();
      if (ilogoFileReference != null && ilogoFileReference.ExistsInDatabase)
        scoutingReportXml.ReportHeader.ConsultantLogo = ilogoFileReference.CopyToTemporaryFile(scoutingReportXml.TempDirectoryPath);
      if (!File.Exists(scoutingReportXml.ReportHeader.ConsultantLogo))
        scoutingReportXml.ReportHeader.ConsultantLogo = this._reportsHelper.GetPlaceholderJPG(new FilePathApp(scoutingReportXml.TempDirectoryPath));
      scoutingReportXml.ReportHeader.ConsultantLogo = scoutingReportXml.ReportHeader.ConsultantLogo.Replace("\\", "/");
      // Uses the device's local clock and the current culture's long date format.
      scoutingReportXml.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
      scoutingReportXml.ReportFooter.ConsultantInfoLine1 = contact.FullName;
      scoutingReportXml.ReportFooter.ConsultantInfoLine2 = $"cell:{contact.Cellular}";
      foreach (IFieldScoutingReportField scoutingReportFields in fieldScoutingReport.IFieldScoutingReportFields())
      {
        FieldReportField fieldReportField = this._serviceProvider.GetRequiredService<FieldReportFieldLoader>().Load(fieldScoutingReport, ifarm, scoutingReportFields, includeNotes, scoutingReportXml.TempDirectoryPath);
        scoutingReportXml.Fields.Add(fieldReportField);
      }
      // Any sortMode other than the exact default string sorts by scouting date, earliest first.
      // The default uses FieldReportField's own comparison.
      if (sortMode == "Sort by Field")
        scoutingReportXml.Fields.Sort();
      else
        scoutingReportXml.Fields.Sort(Comparer<FieldReportField>.Create((object1, object2) => object1.DateScoutedDateTime.CompareTo(object2.DateScoutedDateTime)));
      return scoutingReportXml;
    }
  }
}
