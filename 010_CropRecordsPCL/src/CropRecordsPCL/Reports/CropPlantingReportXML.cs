using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Reports;
using System.Xml.Serialization;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using System.IO;
using RenraTec.Reports;


namespace CropRecordsPCL.Reports
{
	#region "XML Report classes"

	/// <summary>
	/// Serialized under the element name "Report", the same root name the other report classes use.
	/// </summary>
	[XmlType("Report")]
	public class CropPlantingReportXML : GenericReport
	{
		public CropPlantingReportXML()
		{
			xslFileName = "";
			ReportName = "CropPlantingReport";
			xslIsGenerated = false;
			// The stylesheet is read from this embedded resource, so xslIsGenerated stays false.
			xslFileResources.Add("CropPlantingReport/CropPlantingReport.xsl");

		}


		public CropPlantingReportHeader ReportHeader { get; set; } = new CropPlantingReportHeader();

		public CropPlantingReportFooter ReportFooter { get; set; } = new CropPlantingReportFooter();


		public List<CropPlantingReportFarm> Farms { get; set; } = new List<CropPlantingReportFarm>();

		public override string toXML()
		{
			// Passing this class's own type makes the serializer write the header, footer and
			// Farms declared here.
			return this.SerializeObject(typeof(CropPlantingReportXML));
		}

	}


	public class CropPlantingReportHeader
	{

		public string FarmName { get; set; } = "";
		public string FieldName { get; set; } = "";
		public string ConsultantLogo { get; set; } = "";
		public string CropYear { get; set; } = "";

	}


	public class CropPlantingReportFooter
	{
		public string ConsultantInfoLine1 { get; set; } = "";
		//cell/businessphone
		public string ConsultantInfoLine2 { get; set; } = "";

		public string DatePrinted { get; set; } = "";

	}

	[XmlType("Farm")]
	public class CropPlantingReportFarm
	{
		public string FarmName { get; set; } = "";
		public string CropPlantingTotalAcres { get; set; } = "";

		//The GPS acres for the farm is needed,
		//but note that it doesn't total up from the fields in the report****
		public string CropPlantingTotalAcresGPS { get; set; } = "";
		public string FarmAcresUnit { get; set; } = "";

		public List<CropPlantingReportCropPlanting> CropPlantings { get; set; } = new List<CropPlantingReportCropPlanting>();
	}


	[XmlType("CropPlanting")]
	public class CropPlantingReportCropPlanting
	{
		public string FieldName { get; set; } = "";
		public string CropPlantingAcres { get; set; } = "";
		public string CropPlantingAcresGPS { get; set; } = "";
		public string CropPlantingAcresUnitAbbrev { get; set; } = "";

		public string LandLocation { get; set; } = "";
		public string Crop { get; set; } = "";
	}

	#endregion


	[SRDISingleton]
	public class CropPlantingReportLoader
	{
		private ITempDirectoryPaths tempDirectoryPaths;
		private IFarmRepository farmRepository;

		private ReportsHelper ReportsHelper;


		//local vars get assigned here and used in the main load method..
		public CropPlantingReportLoader(ITempDirectoryPaths tempDirectoryPaths,
			IFarmRepository farmRepository, ReportsHelper reportsHelper)
		{
			this.tempDirectoryPaths = tempDirectoryPaths;
			this.farmRepository = farmRepository;
			this.ReportsHelper = reportsHelper;
		}


		//The actual populating happens in the Load method...
		public CropPlantingReportXML LoadReport(List<IFarm> FarmSelections,
			int CropYear, IClientDeviceUser ClientDeviceUser)
		{
			CropPlantingReportXML report = new CropPlantingReportXML();

			//pass the temp file naming class to the report...
			report.TempDirectoryPaths = tempDirectoryPaths;

			//we actually need to get the contact here and proceed..id' say
			IContact Consultant = ClientDeviceUser.IContact();

			//And to get the consultant logo...
			//Give to the report a local copy fo the
			//consultant logo as infered from the device.
			IFileReference ConsultantLogoFileReference = Consultant.ILogoFileReference();
			// With no stored logo, ConsultantLogo stays empty; File.Exists of an empty path is
			// false, so the placeholder below is used.
			if (ConsultantLogoFileReference != null && ConsultantLogoFileReference.ExistsInDatabase)
			{
				report.ReportHeader.ConsultantLogo
					= ConsultantLogoFileReference.CopyToTemporaryFile(report.TempDirectoryPath);
			}

			//if there is no logo to use...using a placeholder image
			if (!File.Exists(report.ReportHeader.ConsultantLogo))
			{
				report.ReportHeader.ConsultantLogo
					= ReportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
			}

			//And for the benefit of MS Windows- switch backslash to forward slash.
			report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace("\\", "/");

			//the year.
			report.ReportHeader.CropYear = CropYear.ToString();

			//header is done.
			//More filling out the rest of the XML
			report.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
			report.ReportFooter.ConsultantInfoLine1 = Consultant.FullName;
			report.ReportFooter.ConsultantInfoLine2 = "cell:" + Consultant.Cellular;

			// A null selection still yields a report with header and footer but no Farm elements.
			if (FarmSelections != null)
			{
				foreach (IFarm farm in FarmSelections)
				{
					CropPlantingReportFarm farmForReport = new CropPlantingReportFarm();
					farmForReport.FarmName = farm.FarmName;
					// Any unit other than "hectares" is labelled Acres.
					farmForReport.FarmAcresUnit = ((farm.AcresUnit == "hectares") ? "Hectares" : "Acres" );


					// Both totals are kept in the farm's unit; field values in another unit are
					// converted before being added.
					double FarmTotalAcres = 0;
					double FarmTotalAcresGPS = 0;


					List<ICropPlanting> CropPlantings = farmRepository.CropPlantingsForCropYear(farm, CropYear);

					List<Guid> FieldIDList = new List<Guid>();

					//fill the Fields Located
					foreach (ICropPlanting cropplanting in CropPlantings)
					{
						CropPlantingReportCropPlanting cropPlantingXML = new CropPlantingReportCropPlanting();

						IField field = cropplanting.IField;

						cropPlantingXML.Crop = cropplanting.CropsAndVarietiesPlantedString();
						// The row shows planted acres in the field's own unit, unconverted.
						cropPlantingXML.CropPlantingAcres = cropplanting.Acres.ToString("0.##");

						// GPS acres belong to the field, not the planting, so they are counted
						// only for the first planting seen on each field. Later plantings on that
						// field leave CropPlantingAcresGPS empty. A 100-acre field with plantings
						// of 60 and 40 adds 100 GPS acres, not 200.
						if (FieldIDList.Contains(cropplanting.FieldID) == false)
						{
							FieldIDList.Add(cropplanting.FieldID);
							cropPlantingXML.CropPlantingAcresGPS = field.AcresGPS.ToString("0.##");
							if (field.AcresUnit == farm.AcresUnit)
							{
								FarmTotalAcresGPS = FarmTotalAcresGPS + field.AcresGPS;
							} else
							{
								FarmTotalAcresGPS = FarmTotalAcresGPS + AcresConverter.ConvertUnits(field.AcresGPS, field.AcresUnit, farm.AcresUnit);
							}
						}

						// Planted acres count for every planting. The unit abbreviation is set
						// only when the field's unit differs from the farm's, because the row then
						// shows a unit other than the farm's.
						if (field.AcresUnit == farm.AcresUnit)
						{
							FarmTotalAcres = FarmTotalAcres + cropplanting.Acres;
						} else
						{
							cropPlantingXML.CropPlantingAcresUnitAbbrev = ( (field.AcresUnit == "hectares") ? "ha" : "ac" );
							FarmTotalAcres = FarmTotalAcres + AcresConverter.ConvertUnits(cropplanting.Acres, field.AcresUnit, farm.AcresUnit);
						}

						cropPlantingXML.LandLocation = field.LandLocation;

						cropPlantingXML.FieldName = field.FieldName;
						farmForReport.CropPlantings.Add(cropPlantingXML);
					}


					// "0.##" keeps at most two decimals and drops trailing zeros: 12.5 gives
					// "12.5", 12.345 gives "12.35".
					farmForReport.CropPlantingTotalAcres = FarmTotalAcres.ToString("0.##");
					farmForReport.CropPlantingTotalAcresGPS = FarmTotalAcresGPS.ToString("0.##");

					//add to report
					report.Farms.Add(farmForReport);

				}



			}



			//and we're out the method...
			return report;
		}




	}

}
