/*
 * Builds the data object for a farm map report from one farm map, its farm and the signed-in
 * consultant, ready for XML serialization. LoadReport splits the map notes into lines and copies
 * the map image and the consultant logo into the report's temporary directory. It falls back to a
 * placeholder JPG whenever no file exists at a copied path. It also fills the header and footer.
 */
using System;
using System.Xml.Serialization;
using CropRecordsPCL.Models;
namespace CropRecordsPCL.Reports
{
	[CropRecordsPCL.SRDISingleton]
	public class FarmMapReportLoader
	{
		ITempDirectoryPaths tempDirectoryPaths;
		IClientDeviceUser clientDeviceUser;

		public FarmMapReportLoader (ITempDirectoryPaths tempDirectoryPaths, IClientDeviceUser clientDeviceUser)
		{
			this.tempDirectoryPaths = tempDirectoryPaths;
			this.clientDeviceUser = clientDeviceUser;
		}

		public FarmMapReportXML LoadReport (IFarmMap farmmap, ReportsHelper reportsHelper)
		{

			FarmMapReportXML report = new FarmMapReportXML ();
			report.TempDirectoryPaths = this.tempDirectoryPaths;

			report.FarmMapNotesString = farmmap.FarmMapNotes;
			report.FarmMapNotes.Clear ();

			// "\r\n" is listed first so that Split matches it before "\r" or "\n" at the same
			// position; "a\r\nb" gives "a" and "b" rather than an empty line between them. With
			// StringSplitOptions.None, blank note lines are kept as empty notes.
			string[] lines = { "\r\n", "\n", "\r" };
			string[] NoteLines = report.FarmMapNotesString.Split (lines, StringSplitOptions.None);

			for (int i = 0; i < NoteLines.Length; i++)
				report.FarmMapNotes.Add (new FarmMapNote{ NoteLine = reportsHelper.CleanXML (NoteLines [i]) });

			report.Acres = (farmmap.AcresNominal).ToString ();
			report.AcresGPS = (farmmap.AcresGPS).ToString ();


			// The map image is copied only when a file reference exists and is stored in the
			// database.
			var iFileReference = farmmap.IFileReference;
			if (iFileReference != null && iFileReference.ExistsInDatabase) {
				report.FarmMapPath = iFileReference.CopyToTemporaryFile (report.TempDirectoryPath);
			}

			// File.Exists returns false for a null or empty path, so this also covers the case
			// where no copy was made.
			if (!System.IO.File.Exists (report.FarmMapPath)) {
				report.FarmMapPath = reportsHelper.GetPlaceholderJPG (new FilePathApp(report.TempDirectoryPath));
			}


			// Backslashes from Windows-style paths become forward slashes, so paths in the report
			// XML use one separator.
			report.FarmMapPath = report.FarmMapPath.Replace ("\\", "/");

			// farm header info
			IFarm iFarm = farmmap.IFarm;
			report.ReportHeader.FarmName = iFarm.FarmName;


			report.AcresUnitHeading = CropRecordsPCL.Helper.AcresConverter.AcresUnitHeading(iFarm.AcresUnit);

			// consultant header info
			IContact iContact = this.clientDeviceUser.IContact ();
			var iLogoFileReference = iContact.ILogoFileReference ();

			if (iLogoFileReference != null && iLogoFileReference.ExistsInDatabase) {
				report.ReportHeader.ConsultantLogo = iLogoFileReference.CopyToTemporaryFile (report.TempDirectoryPath);
			}

			if (!System.IO.File.Exists (report.ReportHeader.ConsultantLogo)) {
				report.ReportHeader.ConsultantLogo = reportsHelper.GetPlaceholderJPG (new FilePathApp(report.TempDirectoryPath));
			}


			report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace ("\\", "/");


			// footer info
			report.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString ();
			report.ReportFooter.ConsultantInfoLine1 = iContact.FullName;
			report.ReportFooter.ConsultantInfoLine2 = "cell:" + iContact.Cellular;


			return report;

		}
				
	}
}
