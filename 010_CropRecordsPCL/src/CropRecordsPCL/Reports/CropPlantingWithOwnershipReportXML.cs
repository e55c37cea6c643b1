/*
 * Builds an XML-serializable crop planting report for a crop year, grouped by farm, that also
 * shows who owns each field and how many acres each owner holds. LoadReport fills a
 * CropPlantingWithOwnershipReportXML: consultant logo, year and footer first, then one Farm entry
 * per selected farm with its plantings and converted acre totals. For each planting it reads the
 * field's owners and passes each owner's percentage to AddToOwnerTotals. A final pass per farm
 * adds an "Unallocated" entry for acreage the owner percentages leave uncovered. toXML then
 * serializes the object for the registered XSL stylesheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;
using CropRecordsPCL.Models;
using System.IO;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;
using System.Runtime.InteropServices;
using RenraTec.Reports;


namespace CropRecordsPCL.Reports
{
	#region "XML Report classes"

	/// <summary>
	/// The element name is "Report" rather than the class name, so the XML root stays the same
	/// whatever this class is called.
	/// </summary>
	[XmlType("Report")]
	public class CropPlantingWithOwnershipReportXML : GenericReport
	{
		public CropPlantingWithOwnershipReportXML()
			: base()
		{
			xslFileName = "";
			ReportName = "CropPlantingByOwnerReport";
			xslIsGenerated = false;
			xslFileResources.Add("CropPlantingWithOwnershipReport/CropPlantingWithOwnershipReport.xsl");
		}


		public CropPlantingWithOwnershipReportHeader ReportHeader { get; set; } = new CropPlantingWithOwnershipReportHeader();

		public CropPlantingWithOwnershipReportFooter ReportFooter { get; set; } = new CropPlantingWithOwnershipReportFooter();


		public List<CropPlantingWithOwnershipReportFarm> Farms { get; set; } = new List<CropPlantingWithOwnershipReportFarm>();

		/// <summary>
		/// Passing this class's own type makes the serializer write the derived members (header,
		/// footer, farms) and not just the GenericReport base.
		/// </summary>
		public override string toXML()
		{
			return this.SerializeObject(typeof(CropPlantingWithOwnershipReportXML));
		}

	}


	public class CropPlantingWithOwnershipReportHeader
	{

		public string FarmName { get; set; } = "";
		public string FieldName { get; set; } = "";
		public string ConsultantLogo { get; set; } = "";
		public string CropYear { get; set; } = "";

	}


	public class CropPlantingWithOwnershipReportFooter
	{
		public string ConsultantInfoLine1 { get; set; } = "";
		//cell/businessphone
		public string ConsultantInfoLine2 { get; set; } = "";

		public string DatePrinted { get; set; } = "";

	}


	[XmlType("Farm")]
	public class CropPlantingWithOwnershipReportFarm
	{
		public string FarmName { get; set; } = "";
		public string CropPlantingTotalAcres { get; set; } = "";

		//The GPS acres for the farm is needed,
		//but note that it doesn't total up from the fields in the report****
		public string CropPlantingTotalAcresGPS { get; set; } = "";
		public string FarmAcresUnit { get; set; } = "";

		public List<CropPlantingWithOwnershipReportCropPlanting> CropPlantings { get; set; } = new List<CropPlantingWithOwnershipReportCropPlanting>();

		/// <summary>
		/// Filled only by AddToOwnerTotals while plantings are processed, plus at most one
		/// "Unallocated" entry appended by LoadReport afterwards.
		/// </summary>
		public List<CropPlantingWithOwnershipReportOwnerTotal> OwnerTotals { get; set; } = new List<CropPlantingWithOwnershipReportOwnerTotal>();

		/// <summary>
		/// Finds the entry whose OwnerName matches exactly (case-sensitive; an empty name is a key
		/// of its own) or appends a new one, then adds Percentage percent of each acreage.
		/// Percentage is on a 0–100 scale: Percentage 25 with Acres 160 and AcresGPS 158 adds 40
		/// and 39.5.
		/// </summary>
		public void AddToOwnerTotals(string OwnerName, double Acres, double AcresGPS, double Percentage)
		{
			CropPlantingWithOwnershipReportOwnerTotal OF = null;
			if (OwnerTotals.Exists(t => t.OwnerName == OwnerName))
			{
				OF = OwnerTotals.First(t => t.OwnerName == OwnerName);
			} else
			{
				OF = new CropPlantingWithOwnershipReportOwnerTotal {
					OwnerName = OwnerName
				};
				OwnerTotals.Add(OF);
			}

			OF.OwnerAcres = OF.OwnerAcres + ((Percentage * Acres) / 100.0);
			OF.OwnerAcresGPS = OF.OwnerAcresGPS + ((Percentage * AcresGPS) / 100.0);
		}


	}


	[XmlType("CropPlanting")]
	public class CropPlantingWithOwnershipReportCropPlanting
	{
		public string FieldName { get; set; } = "";
		public string CropPlantingAcres { get; set; } = "";
		public string CropPlantingAcresGPS { get; set; } = "";
		public string CropPlantingAcresUnitAbbrev { get; set; } = "";

		public string LandLocation { get; set; } = "";
		public string Crop { get; set; } = "";
		public string Ownership { get; set; } = "";
	}

	[XmlType("OwnerTotal")]
	public class CropPlantingWithOwnershipReportOwnerTotal
	{
		public string OwnerName { get; set; } = "";

		/// <summary>
		/// The raw double stays out of the XML; OwnerAcresFormatted below writes it as text
		/// instead.
		/// </summary>
		[XmlIgnore]
		public double OwnerAcres { get; set; }

		/// <summary>
		/// Formats to at most two decimals, e.g. 40 gives "40" and 12.3456 gives "12.35". The empty
		/// setter is there because XmlSerializer writes only read/write public properties; any
		/// value read back in is discarded.
		/// </summary>
		public string OwnerAcresFormatted
		{
			get => OwnerAcres.ToString("0.##");
			set { }
		}

		[XmlIgnore]
		public double OwnerAcresGPS { get; set; }

		public string OwnerAcresGPSFormatted
		{
			get => OwnerAcresGPS.ToString("0.##");
			set { }
		}

	}

	#endregion

	[SRDISingleton]
	public class CropPlantingWithOwnershipReportLoader
	{
		private ITempDirectoryPaths tempDirectoryPaths;
		/// <summary>
		/// The consultant comes from the user injected at construction, not from a LoadReport
		/// argument.
		/// </summary>
		private IClientDeviceUser ClientDeviceUser;

		private IFarmRepository farmRepository;
		private IFieldRepository fieldRepository;

		private ReportsHelper ReportsHelper;


		//local vars get assigned here and used in the main load method..
		public CropPlantingWithOwnershipReportLoader(ITempDirectoryPaths tempDirectoryPaths,
			IClientDeviceUser ClientDeviceUser,
			IFarmRepository farmRepository, IFieldRepository fieldRepository, ReportsHelper reportsHelper)
		{
			this.tempDirectoryPaths = tempDirectoryPaths;
			this.ClientDeviceUser = ClientDeviceUser;

			this.farmRepository = farmRepository;
			this.fieldRepository = fieldRepository;

			this.ReportsHelper = reportsHelper;
		}


		/// <summary>
		/// A null FarmSelections gives a report with header and footer filled but no farms.
		/// </summary>
		public CropPlantingWithOwnershipReportXML LoadReport(List<IFarm> FarmSelections, int CropYear)
		{
			CropPlantingWithOwnershipReportXML report = new CropPlantingWithOwnershipReportXML();

			//pass the temp file naming class to the report...
			report.TempDirectoryPaths = tempDirectoryPaths;

			//we actually need to get the contact here and proceed..id' say
			IContact Consultant = ClientDeviceUser.IContact();

			//And to get the consultant logo...
			//Give to the report a local copy fo the
			//consultant logo as infered from the device.
			IFileReference ConsultantLogoFileReference = Consultant.ILogoFileReference();
			// Without a logo in the database ConsultantLogo stays "", and File.Exists("") is
			// false, so the placeholder below is used.
			if (ConsultantLogoFileReference != null && ConsultantLogoFileReference.ExistsInDatabase)
			{
				report.ReportHeader.ConsultantLogo
					= ConsultantLogoFileReference.CopyToTemporaryFile(report.TempDirectoryPath);
			}

			//if there is no logo to use...using a placeholder image
			if (!File.Exists(report.ReportHeader.ConsultantLogo))
			{
				report.ReportHeader.ConsultantLogo =
					ReportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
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

			if (FarmSelections != null)
			{
				foreach (IFarm farm in FarmSelections)
				{

					CropPlantingWithOwnershipReportFarm farmForReport = new CropPlantingWithOwnershipReportFarm();
					farmForReport.FarmName = farm.FarmName;
					// Only the exact text "hectares" gives "Hectares"; any other value, null
					// included, gives "Acres".
					farmForReport.FarmAcresUnit = ( (farm.AcresUnit == "hectares") ? "Hectares" : "Acres" );

					double FarmTotalAcres = 0;
					double FarmTotalAcresGPS = 0;


					List<ICropPlanting> CropPlantings = farmRepository.CropPlantingsForCropYear(farm, CropYear);

					// Holds the fields already counted, so a field's GPS acreage is added once per
					// farm even when several plantings share that field.
					List<Guid> FieldIDList = new List<Guid>();



					//fill the Fields Located
					foreach (ICropPlanting cropplanting in CropPlantings)
					{

						CropPlantingWithOwnershipReportCropPlanting cropPlantingXML = new CropPlantingWithOwnershipReportCropPlanting();

						IField field = cropplanting.IField;

						cropPlantingXML.Crop = cropplanting.CropsAndVarietiesPlantedString();

						// Shown in the field's own unit, before any conversion to the farm's unit.
						cropPlantingXML.CropPlantingAcres = cropplanting.Acres.ToString("0.##");

						// Reset for every planting and used to work out the owner shares below;
						// both are in the farm's unit.
						double FieldAcresTotal = 0;
						double FieldAcresGPSTotal = 0;

						// With two plantings on one field of 80 GPS acres, the first adds 80 to
						// the farm's GPS total and the second adds nothing, leaves its GPS text
						// empty and keeps FieldAcresGPSTotal at 0.
						if (FieldIDList.Contains(cropplanting.FieldID) == false)
						{
							FieldIDList.Add(cropplanting.FieldID);
							cropPlantingXML.CropPlantingAcresGPS = field.AcresGPS.ToString("0.##");
							if (field.AcresUnit == farm.AcresUnit)
							{
								FarmTotalAcresGPS = FarmTotalAcresGPS + field.AcresGPS;
								FieldAcresGPSTotal = field.AcresGPS;
							} else
							{
								FarmTotalAcresGPS = FarmTotalAcresGPS + AcresConverter.ConvertUnits(field.AcresGPS, field.AcresUnit, farm.AcresUnit);
								FieldAcresGPSTotal = AcresConverter.ConvertUnits(field.AcresGPS, field.AcresUnit, farm.AcresUnit);
							}
						}

						// Nominal acres count for every planting. When the units differ, the value
						// is converted into the farm's unit and the row gets a unit tag ("ha" for
						// "hectares", otherwise "ac") to show it was left in the field's unit.
						if (field.AcresUnit == farm.AcresUnit)
						{
							FarmTotalAcres = FarmTotalAcres + cropplanting.Acres;
							FieldAcresTotal = cropplanting.Acres;
						} else
						{
							cropPlantingXML.CropPlantingAcresUnitAbbrev = ( (field.AcresUnit == "hectares") ? "ha" : "ac" );
							FarmTotalAcres = FarmTotalAcres + AcresConverter.ConvertUnits(cropplanting.Acres, field.AcresUnit, farm.AcresUnit);
							FieldAcresTotal = AcresConverter.ConvertUnits(cropplanting.Acres, field.AcresUnit, farm.AcresUnit);
						}
						cropPlantingXML.LandLocation = field.LandLocation;


						cropPlantingXML.FieldName = field.FieldName;


						//Query the Field owners for this CropPlanting's IField
						//to calculate Ownership totals for this Farm report.

						//Acreage of the farm not accounted for by the FieldOwners records
						//is reported after the loop as the Unallocated Owner.

						//farm iters over CropPlantings
						//CropPlanting iters over FieldOwners
						string nameCombined = "";
						// Each owner of the field gets its percentage of this planting's converted
						// acres, so a field planted twice in the year credits its owners twice.
						var FieldOwners = fieldRepository.FieldOwners(field);
						foreach (IFieldOwner owner in FieldOwners)
						{
							if (nameCombined != "")
							{
								nameCombined += ", ";
							}

							string ownerNameDisplay = owner.OwnerName;
							// "Unknown" only changes the displayed text; the totals entry is still
							// keyed on the raw empty name.
							if (ownerNameDisplay == "")
							{
								ownerNameDisplay = "Unknown";
							}

							// Owners are joined into one cell, e.g. "Owner A 60%, Unknown 40%"; a
							// field with no owners leaves Ownership empty.
							string name = ownerNameDisplay + " " + owner.Percentage.ToString("0.##") + "%";
							nameCombined += name;
							farmForReport.AddToOwnerTotals(owner.OwnerName, FieldAcresTotal, FieldAcresGPSTotal, owner.Percentage);

						}
						cropPlantingXML.Ownership = nameCombined;






						farmForReport.CropPlantings.Add(cropPlantingXML);
					}


					farmForReport.CropPlantingTotalAcres = FarmTotalAcres.ToString("0.##");
					farmForReport.CropPlantingTotalAcresGPS = FarmTotalAcresGPS.ToString("0.##");


					//Do one last pass for the ownership totals.
					//catch that extra 'unknown' acreage that was not entered in FieldOwner records
					double TotalOwnedAcres = 0;
					double TotalOwnedAcresGPS = 0;


					// Adds up every owner's share so far; the Unallocated entry has not been added
					// yet, so it is not counted here.
					foreach (CropPlantingWithOwnershipReportOwnerTotal totals in farmForReport.OwnerTotals)
					{
						TotalOwnedAcres = TotalOwnedAcres + totals.OwnerAcres;
						TotalOwnedAcresGPS = TotalOwnedAcresGPS + totals.OwnerAcresGPS;
					}
					// Example: 200 farm acres with 150 credited to owners leaves 50 unallocated.
					// The value goes negative when the owner percentages total more than 100.
					double UnallocatedAcres = FarmTotalAcres - TotalOwnedAcres;
					double unallocatedAcresGPS = FarmTotalAcresGPS - TotalOwnedAcresGPS;

					// A gap is reported only when the nominal remainder is 0.01 or more in either
					// direction; smaller rounding leftovers are dropped.
					if ( !((UnallocatedAcres < (double).01 ) && (UnallocatedAcres > - (double).01 )) )
					{
						CropPlantingWithOwnershipReportOwnerTotal OF = new CropPlantingWithOwnershipReportOwnerTotal();

						// The name becomes "Unallocated Acres" or "Unallocated Hectares". The GPS
						// remainder is copied across as is, even when it is near zero.
						OF.OwnerName = "Unallocated " + farmForReport.FarmAcresUnit;
						OF.OwnerAcres = UnallocatedAcres;

						OF.OwnerAcresGPS = unallocatedAcresGPS;
						farmForReport.OwnerTotals.Add(OF);
					}


					//add to report
					report.Farms.Add(farmForReport);

				}



			}



			//and we're out the method...
			return report;
		}




	}




}
