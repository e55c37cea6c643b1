using CropRecordsPCL.Login;
using CropRecordsPCL.Models;
using ExcelDataReader;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Dynamic;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
	/// <summary>
	/// Handles Modus sample Excel file format, which itself apparently originates from a
	/// Modus ASF instrument file.
	/// </summary>
	public partial class SoilTestImporter_Format_Modus : ISoilTestImporter_Format_Modus
	{
		/// <summary>
		/// Tries to import a Modus soil sample.
		/// </summary>
		/// <param name="dbinfo">Database connection info</param>
		/// <param name="clientDeviceUser">Client device and user info</param>
		/// <param name="importFileName">Import file name</param>
		/// <param name="reportDateUTC">Date of import</param>
		/// <param name="importDescription">Import description, if any</param>
		/// <param name="soilSample">Soil sample read from Excel file</param>
		/// <param name="depthRefs">Depth references</param>
		/// <param name="statusMessages">Messages that will be displayed to the user</param>
		private bool TryImportSoilSample(DBInfo dbinfo, IClientDeviceUser clientDeviceUser,
			string importFileName, DateTime reportDateUTC, string importDescription, string useForNYear, dynamic soilSample,
			Dictionary<string, dynamic> depthRefs, List<string> statusMessages, out List<SoilTest> soilTests)
		{
			// Stays false when there are no depths, so an empty depth list makes the whole sample
			// report failure.
			bool success = false;

			soilTests = new List<SoilTest>();

			List<SoilTestFormatColumnHeader> headers = new List<SoilTestFormatColumnHeader>();

			List<string> locNames = new List<string>();

			// Get sample identifier.
			var sampleID = soilSample.SampleMetaData.FMISSampleID;
			// Get depth.
			if (soilSample.Depths.Depth is List<dynamic>)
			{
				// A sample with several depths arrives as a list; each depth yields its own soil
				// test.
				foreach (var depth in soilSample.Depths.Depth)
				{
					string sampleDepth = GetSampleDepth(depthRefs, depth);
					headers = new List<SoilTestFormatColumnHeader>();
					locNames = new List<string>();

					// Any failing depth stops the loop, so later depths are never read. Tests
					// already added for earlier depths stay in soilTests.
					success = TryImportDepth(depth, headers, locNames);
					if (!success)
						break;
					
					// We add the soil sample to the database.
					success = TryAddSoilTest(dbinfo, clientDeviceUser, importFileName, reportDateUTC, importDescription, useForNYear, sampleID, sampleDepth, statusMessages, soilTests, headers, locNames);
					if (!success)
						break;
				}
			}
			else
			{
				// A sample with one depth arrives as a single object rather than a one-item list,
				// so it is handled on its own.
				string sampleDepth = GetSampleDepth(depthRefs, soilSample.Depths.Depth);

				if (TryImportDepth(soilSample.Depths.Depth, headers, locNames))
				{
					// We add the soil sample to the database.
					success = TryAddSoilTest(dbinfo, clientDeviceUser, importFileName, reportDateUTC, importDescription, useForNYear, sampleID, sampleDepth, statusMessages, soilTests, headers, locNames);
				}
			}

			// True only if every depth was both read and added.
			return success;
		}
	}
}
