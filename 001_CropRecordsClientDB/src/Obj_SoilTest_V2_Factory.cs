/*
 * Applies one synced soil-test revision to the local database by turning the revision's JSON
 * payload into a soil-test row. The first ProcessRevision writes at once: it builds a SoilTest,
 * fills its fields unless the revision is a delete, pairs it with a database revision and saves
 * both through Save. The second builds a SoilTest_FastUpdate row plus a Revision_FastUpdate and
 * only appends them to a list the caller owns. Whoever drains that list does the write. Both
 * report the outcome through a ProcessRevisionResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsClientDB {
    /// <summary>
    /// The class declares no fields, so one shared instance carries no state from one revision to
    /// the next; each call works only on its arguments and locals.
    /// </summary>
    [SRDISingleton]
    internal class Obj_SoilTest_V2_Factory {
        /// <summary>
        /// Returns Success true only after Save returns. Any exception from parsing, copying,
        /// building the revision or saving is caught and turned into Success false with the
        /// exception text, so callers must check the result rather than wrap the call in a try.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser) {
            ProcessRevisionResult toReturn = new ProcessRevisionResult();

            try {
                // A null ObjectData makes the deserializer throw. A payload of the JSON literal
                // null yields a null sourceOBJ, which fails on the next statement. Both land in
                // the catch below as a failed result.
                Obj_SoilTest_V2 sourceOBJ = JsonConvert.DeserializeObject<Obj_SoilTest_V2>(revision.ObjectData); //get the object data from the revision in json format

                // The row is created from the revision's DBInfo and the incoming SoilTestID before
                // any field is copied. The ID is then assigned again explicitly, so it matches the
                // payload whatever the constructor sets.
                SoilTest obj = new SoilTest(revision.DBInfo , sourceOBJ.SoilTestID);
                obj.SoilTestID = sourceOBJ.SoilTestID;
                Revision obj_Revision = null;

				// For a delete only SoilTestID and Deleted are set on the row. Every other column
				// is left as the constructor produced it, so the payload's measurement values are
				// ignored for deletes.
				if (revision.Deleted == false) {

				    obj.SoilTestFieldAreaID = sourceOBJ.SoilTestFieldAreaID;
				    obj.SoilTestSampleNameID = sourceOBJ.SoilTestSampleNameID;
				    obj.FieldID = sourceOBJ.FieldID;
				    obj.GPSLocationID = sourceOBJ.GPSLocationID;
				    obj.SoilTestSampleNameRaw = sourceOBJ.SoilTestSampleNameRaw;
				    obj.ReportNumber = sourceOBJ.ReportNumber;
				    // SpecifyKind relabels the value as UTC without shifting the clock, so a
				    // payload time of 08:00 with an unspecified kind stays 08:00 and is simply
				    // marked UTC. ImportDate below is handled the same way.
				    obj.ReportDate = DateTime.SpecifyKind(sourceOBJ.ReportDate, DateTimeKind.Utc);
				    double percentOfField = 0.0;
				    // PercentOfField arrives as text. TryParse uses the current culture and writes
				    // 0 on failure, so "12.5" gives 12.5 in a culture with a dot decimal, while
				    // null, an empty string or "n/a" all store 0.0 rather than failing the
				    // revision.
				    double.TryParse(sourceOBJ.PercentOfField, out percentOfField);
				    obj.PercentOfField = percentOfField;
				    obj.ImportPath = sourceOBJ.ImportPath;
				    obj.ImportType = sourceOBJ.ImportType;
				    obj.ImportFileName = sourceOBJ.ImportFileName;
				    obj.ImportDate = DateTime.SpecifyKind(sourceOBJ.ImportDate, DateTimeKind.Utc);
				    obj.ImportDescription = sourceOBJ.ImportDescription;
				    obj.UseForNYear = sourceOBJ.UseForNYear;
				    obj.OMPercent = sourceOBJ.OMPercent;
				    obj.P = sourceOBJ.P;
				    obj.pH = sourceOBJ.pH;
				    obj.NO3 = sourceOBJ.NO3;
				    obj.K = sourceOBJ.K;
				    obj.Cu = sourceOBJ.Cu;
				    obj.B = sourceOBJ.B;
				    obj.Mn = sourceOBJ.Mn;
				    obj.Zn = sourceOBJ.Zn;
				    obj.S = sourceOBJ.S;
				    obj.Cl = sourceOBJ.Cl;
				    obj.Salinity = sourceOBJ.Salinity;
				    obj.Texture = sourceOBJ.Texture;
				    obj.BrayP1_ppm = sourceOBJ.BrayP1_ppm;
				    obj.Magnesium_ppm = sourceOBJ.Magnesium_ppm;
				    obj.Calcium_ppm = sourceOBJ.Calcium_ppm;
				    obj.Iron_ppm = sourceOBJ.Iron_ppm;
				    obj.Aluminum_ppm = sourceOBJ.Aluminum_ppm;
				    obj.Na_ppm = sourceOBJ.Na_ppm;
				    obj.P_SaturationPercent = sourceOBJ.P_SaturationPercent;
				    obj.Mg_Percent = sourceOBJ.Mg_Percent;
				    obj.Ca_Percent = sourceOBJ.Ca_Percent;
				    obj.H_Percent = sourceOBJ.H_Percent;
				    obj.Na_Percent = sourceOBJ.Na_Percent;
				    obj.K_Percent = sourceOBJ.K_Percent;
				    obj.SampleDepth = sourceOBJ.SampleDepth;
				    obj.LabNumber = sourceOBJ.LabNumber;
				    obj.pH_Buffer = sourceOBJ.pH_Buffer;
				    obj.KperMg = sourceOBJ.KperMg;
				    obj.CEC = sourceOBJ.CEC;
				    obj.NO3SubSoil = sourceOBJ.NO3SubSoil;
				    obj.SalinitySubSoil = sourceOBJ.SalinitySubSoil;
				    obj.Bicarb = sourceOBJ.Bicarb;
				    obj.P_Olsen = sourceOBJ.P_Olsen;
				    obj.P_MK = sourceOBJ.P_MK;
				    obj.S_SubSoil_ppm = sourceOBJ.S_SubSoil_ppm;
				    obj.ImportedByFarmContactID = sourceOBJ.ImportedByFarmContactID;
				    obj.VariableRatePrescriptionID = sourceOBJ.VariableRatePrescriptionID;
				    obj.NO3_0_6 = sourceOBJ.NO3_0_6;
				    obj.NO3_6_24 = sourceOBJ.NO3_6_24;
				    obj.Total_N = sourceOBJ.Total_N;
				    obj.VAST = sourceOBJ.VAST;
				    obj.SLAN = sourceOBJ.SLAN;
				    obj.ExcessLime = sourceOBJ.ExcessLime;
				    obj.PH_SubSoil = sourceOBJ.PH_SubSoil;
				    obj.Solvita = sourceOBJ.Solvita;
				    obj.H2O_Nitrate = sourceOBJ.H2O_Nitrate;
				    obj.H2O_Ammoniacal = sourceOBJ.H2O_Ammoniacal;
				    obj.CN_Ratio = sourceOBJ.CN_Ratio;
				    obj.Organic_N_WEON = sourceOBJ.Organic_N_WEON;
				    obj.Inorganic_N = sourceOBJ.Inorganic_N;
				    obj.MacWEON = sourceOBJ.MacWEON;
				    obj.WEOC = sourceOBJ.WEOC;
				    obj.Total_Est_N_Release = sourceOBJ.Total_Est_N_Release;
				    obj.Total_P_H3A = sourceOBJ.Total_P_H3A;
				    obj.Inorganic_P_H3A = sourceOBJ.Inorganic_P_H3A;
				    obj.Organic_P_H3A = sourceOBJ.Organic_P_H3A;
				    obj.Available_P2O5 = sourceOBJ.Available_P2O5;
				    obj.K_H3A = sourceOBJ.K_H3A;
				    obj.Ca_H3A = sourceOBJ.Ca_H3A;
				    obj.Ca_Sat = sourceOBJ.Ca_Sat;
				    obj.Fe_H3A = sourceOBJ.Fe_H3A;
				    obj.Al_H3A = sourceOBJ.Al_H3A;
				    obj.Fe_and_Al_Factor = sourceOBJ.Fe_and_Al_Factor;
				    obj.CropStage = sourceOBJ.CropStage;
				    obj.ZoneID = sourceOBJ.ZoneID;
				    obj.LayerID = sourceOBJ.LayerID;
				    obj.SampleID = sourceOBJ.SampleID;
				    obj.TestPackage = sourceOBJ.TestPackage;
				    obj.SoilTestImportID = sourceOBJ.SoilTestImportID;

                }


				//if the source object has been deleted in the field
				obj.Deleted = revision.Deleted;
				// The database revision is built after Deleted is set and from the filled row, so
				// it sees the final state of obj. It must exist before Save, which takes it as its
				// argument.
				obj_Revision = revision.ToDatabaseRevision(sourceOBJ.SoilTestID, obj);


                obj.Save(obj_Revision);
                toReturn.Success = true;
            } catch (Exception ex) {
                toReturn.Success = false;
                // The message starts with the class and method name and carries ex.ToString(),
                // including the stack trace. That lets this factory's failures be told apart when
                // many revisions are logged together.
                toReturn.ErrorMessage = "Obj_SoilTest_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return toReturn;
        }
        /// <summary>
        /// Batch variant: nothing is written here. Unlike the first overload, it copies every field
        /// even when the revision is a delete and marks the row only through the Deleted flag. The
        /// list must not be null; a null list throws on Add, and that is caught and returned as a
        /// failure.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates) {
            ProcessRevisionResult toReturn = new ProcessRevisionResult();

            try {
                Obj_SoilTest_V2 sourceOBJ = JsonConvert.DeserializeObject<Obj_SoilTest_V2>(revision.ObjectData); //get the object data from the revision in json format

                // A fresh row object is used instead of the database-bound SoilTest, so no DBInfo
                // is needed. The row only carries values to be handed back through the list.
                SoilTest_FastUpdate obj = new SoilTest_FastUpdate();
                obj.SoilTestID = sourceOBJ.SoilTestID;

                obj.SoilTestFieldAreaID = sourceOBJ.SoilTestFieldAreaID;
                obj.SoilTestSampleNameID = sourceOBJ.SoilTestSampleNameID;
                obj.FieldID = sourceOBJ.FieldID;
                obj.GPSLocationID = sourceOBJ.GPSLocationID;
                obj.SoilTestSampleNameRaw = sourceOBJ.SoilTestSampleNameRaw;
                obj.ReportNumber = sourceOBJ.ReportNumber;
                obj.ReportDate = DateTime.SpecifyKind(sourceOBJ.ReportDate, DateTimeKind.Utc);
                double percentOfField = 0.0;
                double.TryParse(sourceOBJ.PercentOfField, out percentOfField);
                obj.PercentOfField = percentOfField;
                obj.ImportPath = sourceOBJ.ImportPath;
                obj.ImportType = sourceOBJ.ImportType;
                obj.ImportFileName = sourceOBJ.ImportFileName;
                obj.ImportDate = DateTime.SpecifyKind(sourceOBJ.ImportDate, DateTimeKind.Utc);
                obj.ImportDescription = sourceOBJ.ImportDescription;
                obj.UseForNYear = sourceOBJ.UseForNYear;
                obj.OMPercent = sourceOBJ.OMPercent;
                obj.P = sourceOBJ.P;
                obj.pH = sourceOBJ.pH;
                obj.NO3 = sourceOBJ.NO3;
                obj.K = sourceOBJ.K;
                obj.Cu = sourceOBJ.Cu;
                obj.B = sourceOBJ.B;
                obj.Mn = sourceOBJ.Mn;
                obj.Zn = sourceOBJ.Zn;
                obj.S = sourceOBJ.S;
                obj.Cl = sourceOBJ.Cl;
                obj.Salinity = sourceOBJ.Salinity;
                obj.Texture = sourceOBJ.Texture;
                obj.BrayP1_ppm = sourceOBJ.BrayP1_ppm;
                obj.Magnesium_ppm = sourceOBJ.Magnesium_ppm;
                obj.Calcium_ppm = sourceOBJ.Calcium_ppm;
                obj.Iron_ppm = sourceOBJ.Iron_ppm;
                obj.Aluminum_ppm = sourceOBJ.Aluminum_ppm;
                obj.Na_ppm = sourceOBJ.Na_ppm;
                obj.P_SaturationPercent = sourceOBJ.P_SaturationPercent;
                obj.Mg_Percent = sourceOBJ.Mg_Percent;
                obj.Ca_Percent = sourceOBJ.Ca_Percent;
                obj.H_Percent = sourceOBJ.H_Percent;
                obj.Na_Percent = sourceOBJ.Na_Percent;
                obj.K_Percent = sourceOBJ.K_Percent;
                obj.SampleDepth = sourceOBJ.SampleDepth;
                obj.LabNumber = sourceOBJ.LabNumber;
                obj.pH_Buffer = sourceOBJ.pH_Buffer;
                obj.KperMg = sourceOBJ.KperMg;
                obj.CEC = sourceOBJ.CEC;
                obj.NO3SubSoil = sourceOBJ.NO3SubSoil;
                obj.SalinitySubSoil = sourceOBJ.SalinitySubSoil;
                obj.Bicarb = sourceOBJ.Bicarb;
                obj.P_Olsen = sourceOBJ.P_Olsen;
                obj.P_MK = sourceOBJ.P_MK;
                obj.S_SubSoil_ppm = sourceOBJ.S_SubSoil_ppm;
                obj.ImportedByFarmContactID = sourceOBJ.ImportedByFarmContactID;
                obj.VariableRatePrescriptionID = sourceOBJ.VariableRatePrescriptionID;
                obj.NO3_0_6 = sourceOBJ.NO3_0_6;
                obj.NO3_6_24 = sourceOBJ.NO3_6_24;
                obj.Total_N = sourceOBJ.Total_N;
                obj.VAST = sourceOBJ.VAST;
                obj.SLAN = sourceOBJ.SLAN;
                obj.ExcessLime = sourceOBJ.ExcessLime;
                obj.PH_SubSoil = sourceOBJ.PH_SubSoil;
                obj.Solvita = sourceOBJ.Solvita;
                obj.H2O_Nitrate = sourceOBJ.H2O_Nitrate;
                obj.H2O_Ammoniacal = sourceOBJ.H2O_Ammoniacal;
                obj.CN_Ratio = sourceOBJ.CN_Ratio;
                obj.Organic_N_WEON = sourceOBJ.Organic_N_WEON;
                obj.Inorganic_N = sourceOBJ.Inorganic_N;
                obj.MacWEON = sourceOBJ.MacWEON;
                obj.WEOC = sourceOBJ.WEOC;
                obj.Total_Est_N_Release = sourceOBJ.Total_Est_N_Release;
                obj.Total_P_H3A = sourceOBJ.Total_P_H3A;
                obj.Inorganic_P_H3A = sourceOBJ.Inorganic_P_H3A;
                obj.Organic_P_H3A = sourceOBJ.Organic_P_H3A;
                obj.Available_P2O5 = sourceOBJ.Available_P2O5;
                obj.K_H3A = sourceOBJ.K_H3A;
                obj.Ca_H3A = sourceOBJ.Ca_H3A;
                obj.Ca_Sat = sourceOBJ.Ca_Sat;
                obj.Fe_H3A = sourceOBJ.Fe_H3A;
                obj.Al_H3A = sourceOBJ.Al_H3A;
                obj.Fe_and_Al_Factor = sourceOBJ.Fe_and_Al_Factor;
                obj.CropStage = sourceOBJ.CropStage;
                obj.ZoneID = sourceOBJ.ZoneID;
                obj.LayerID = sourceOBJ.LayerID;
                obj.SampleID = sourceOBJ.SampleID;
                obj.TestPackage = sourceOBJ.TestPackage;
                obj.SoilTestImportID = sourceOBJ.SoilTestImportID;


                //if the source object has been deleted in the field
                obj.Deleted = revision.Deleted;
                // The fast revision is keyed by the soil-test ID and the row's TableName, not by
                // the row object itself. It records which table and record changed without holding
                // the row.
                Revision_FastUpdate obj_Revision = revision.ToDatabaseRevisionFast(sourceOBJ.SoilTestID, obj.TableName);


                // Both entries are appended only after every step above has succeeded, so a
                // failure earlier leaves the caller's list unchanged. The row goes in immediately
                // before its revision.
                FastUpdates.Add(obj);
                FastUpdates.Add(obj_Revision);
                toReturn.Success = true;
            } catch (Exception ex) {
                toReturn.Success = false;
                toReturn.ErrorMessage = "Obj_SoilTest_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return toReturn;
        }
    }
}
