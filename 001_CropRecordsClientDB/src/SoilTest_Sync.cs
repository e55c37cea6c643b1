/*
 * Turns a soil test row named by a revision into a version 3 sync object to send to the server.
 * The row is loaded by the revision's row ID and that ID is forced back onto the object. The
 * measurement, import and link fields are then copied across unless the row or the revision is
 * marked deleted, in which case only the soil test ID is sent. Exceptions are logged and produce a
 * null result.
 */
using System;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("soiltests")]
	public class SoilTest_Sync : IObj_Sync
	{
		public SoilTest_Sync()
		{
			ObjectName = "soiltest";
			ObjectNamePlural = "soiltests";
			// Matches the Obj_SoilTest_V3 type built in ToSyncObject.
			LatestVersion = 3;
		}

		protected override object GetSyncObject(Revision revision)
		{
			SoilTest st = new SoilTest(revision.DBInfo, revision.RowID);
			// Set again after loading because a failed load clears SoilTestID, so the outgoing
			// object still carries the revision's row ID.
			st.SoilTestID = revision.RowID;
			return ToSyncObject(st, revision);
		}
		
		/// <summary>
		/// Takes the current SoilTest state and creates a Sync object that we can send to the server
		/// </summary>
		public object ToSyncObject(SoilTest soiltest, Revision revision)
		{
			object objToSend = null;
			try
			{
				CropRecordsPCL.Sync.Obj_SoilTest_V3 ssfv = new CropRecordsPCL.Sync.Obj_SoilTest_V3();

				// The ID is always copied, so a deleted soil test goes out as an object carrying
				// only its ID.
				ssfv.SoilTestID = soiltest.SoilTestID;

				// Both flags are checked, so a revision marked deleted sends only the ID even when
				// the local row still reads as not deleted.
				if (soiltest.Deleted == false && revision.Deleted == false) {
					ssfv.SoilTestFieldAreaID = soiltest.SoilTestFieldAreaID;
					ssfv.SoilTestSampleNameID = soiltest.SoilTestSampleNameID;
					ssfv.FieldID = soiltest.FieldID;
					ssfv.GPSLocationID = soiltest.GPSLocationID;
					ssfv.SoilTestSampleNameRaw = soiltest.SoilTestSampleNameRaw;
					ssfv.ReportNumber = soiltest.ReportNumber;
					ssfv.ReportDate = soiltest.ReportDate;
					// PercentOfField is the one value here converted with a plain ToString() call
					// with no format string; the other values are assigned as they are.
					ssfv.PercentOfField = soiltest.PercentOfField.ToString();
					ssfv.ImportPath = soiltest.ImportPath;
					ssfv.ImportType = soiltest.ImportType;
					ssfv.ImportFileName = soiltest.ImportFileName;
					ssfv.ImportDate = soiltest.ImportDate;
					ssfv.ImportDescription = soiltest.ImportDescription;
					ssfv.UseForNYear = soiltest.UseForNYear;
					ssfv.OMPercent = soiltest.OMPercent;
					ssfv.P = soiltest.P;
					ssfv.pH = soiltest.pH;
					ssfv.NO3 = soiltest.NO3;
					ssfv.K = soiltest.K;
					ssfv.Cu = soiltest.Cu;
					ssfv.B = soiltest.B;
					ssfv.Mn = soiltest.Mn;
					ssfv.Zn = soiltest.Zn;
					ssfv.S = soiltest.S;
					ssfv.Cl = soiltest.Cl;
					ssfv.Salinity = soiltest.Salinity;
					ssfv.Texture = soiltest.Texture;
					ssfv.BrayP1_ppm = soiltest.BrayP1_ppm;
					ssfv.Magnesium_ppm = soiltest.Magnesium_ppm;
					ssfv.Calcium_ppm = soiltest.Calcium_ppm;
					ssfv.Iron_ppm = soiltest.Iron_ppm;
					ssfv.Aluminum_ppm = soiltest.Aluminum_ppm;
					ssfv.Na_ppm = soiltest.Na_ppm;
					ssfv.P_SaturationPercent = soiltest.P_SaturationPercent;
					ssfv.Mg_Percent = soiltest.Mg_Percent;
					ssfv.Ca_Percent = soiltest.Ca_Percent;
					ssfv.H_Percent = soiltest.H_Percent;
					ssfv.Na_Percent = soiltest.Na_Percent;
					ssfv.K_Percent = soiltest.K_Percent;
					ssfv.SampleDepth = soiltest.SampleDepth;
					ssfv.LabNumber = soiltest.LabNumber;
					ssfv.pH_Buffer = soiltest.pH_Buffer;
					ssfv.KperMg = soiltest.KperMg;
					ssfv.CEC = soiltest.CEC;
					ssfv.NO3SubSoil = soiltest.NO3SubSoil;
					ssfv.SalinitySubSoil = soiltest.SalinitySubSoil;
					ssfv.Bicarb = soiltest.Bicarb;
					ssfv.P_Olsen = soiltest.P_Olsen;
					ssfv.P_MK = soiltest.P_MK;
					ssfv.S_SubSoil_ppm = soiltest.S_SubSoil_ppm;
					ssfv.ImportedByFarmContactID = soiltest.ImportedByFarmContactID;
					ssfv.VariableRatePrescriptionID = soiltest.VariableRatePrescriptionID;
					ssfv.NO3_0_6 = soiltest.NO3_0_6;
					ssfv.NO3_6_24 = soiltest.NO3_6_24;
					ssfv.Total_N = soiltest.Total_N;
					ssfv.VAST = soiltest.VAST;
					ssfv.SLAN = soiltest.SLAN;
					ssfv.ExcessLime = soiltest.ExcessLime;
					ssfv.PH_SubSoil = soiltest.PH_SubSoil;
					ssfv.Solvita = soiltest.Solvita;
					ssfv.H2O_Nitrate = soiltest.H2O_Nitrate;
					ssfv.H2O_Ammoniacal = soiltest.H2O_Ammoniacal;
					ssfv.CN_Ratio = soiltest.CN_Ratio;
					ssfv.Organic_N_WEON = soiltest.Organic_N_WEON;
					ssfv.Inorganic_N = soiltest.Inorganic_N;
					ssfv.MacWEON = soiltest.MacWEON;
					ssfv.WEOC = soiltest.WEOC;
					ssfv.Total_Est_N_Release = soiltest.Total_Est_N_Release;
					ssfv.Total_P_H3A = soiltest.Total_P_H3A;
					ssfv.Inorganic_P_H3A = soiltest.Inorganic_P_H3A;
					ssfv.Organic_P_H3A = soiltest.Organic_P_H3A;
					ssfv.Available_P2O5 = soiltest.Available_P2O5;
					ssfv.K_H3A = soiltest.K_H3A;
					ssfv.Ca_H3A = soiltest.Ca_H3A;
					ssfv.Ca_Sat = soiltest.Ca_Sat;
					ssfv.Fe_H3A = soiltest.Fe_H3A;
					ssfv.Al_H3A = soiltest.Al_H3A;
					ssfv.Fe_and_Al_Factor = soiltest.Fe_and_Al_Factor;
					ssfv.CropStage = soiltest.CropStage;
					ssfv.ZoneID = soiltest.ZoneID;
					ssfv.LayerID = soiltest.LayerID;
					ssfv.SampleID = soiltest.SampleID;
					ssfv.TestPackage = soiltest.TestPackage;
					ssfv.SoilTestImportID = soiltest.SoilTestImportID;
					ssfv.Result_JSON = soiltest.Result_JSON;
				}

				objToSend = ssfv;
			}
			catch (Exception ex)
			{
				// The full exception text is logged and objToSend stays null, because it is
				// assigned only after all copies succeed. Callers therefore get null rather than a
				// partly filled object.
				NLog.LogManager.GetCurrentClassLogger().Error(ex.ToString());
			}

			return objToSend;
		}
	}
}
