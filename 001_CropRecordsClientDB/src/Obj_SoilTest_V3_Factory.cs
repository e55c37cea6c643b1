/*
 * Applies one synced soil-test revision whose payload is the V3 shape, which adds a Result_JSON
 * text field on top of the measurement columns. The two-argument ProcessRevision deserializes the
 * payload, fills a SoilTest unless the revision marks a delete, builds the matching database
 * revision and saves them together. The overload taking a list instead fills a SoilTest_FastUpdate
 * and a Revision_FastUpdate and appends that pair for the caller to persist. Errors in either path
 * come back as a ProcessRevisionResult with Success false.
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
    /// With no fields declared, the single shared instance keeps nothing between revisions.
    /// </summary>
    [SRDISingleton]
    internal class Obj_SoilTest_V3_Factory {
       
        /// <summary>
        /// The result is created first and set to success only as the last step of the try, after
        /// Save returns. Reaching the catch leaves Success false and an error message instead.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser) {
            ProcessRevisionResult toReturn = new ProcessRevisionResult();

            try {
                // The payload must match Obj_SoilTest_V3. A missing ObjectData throws inside the
                // try, and a JSON null payload gives a null object that fails when SoilTestID is
                // read on the next statement. Both are reported as failures.
                Obj_SoilTest_V3 sourceOBJ = JsonConvert.DeserializeObject<Obj_SoilTest_V3>(revision.ObjectData); //get the object data from the revision in json format

                // The row is tied to the revision's DBInfo and the payload's SoilTestID at
                // construction. The ID is then set again, so the row carries the payload value
                // whatever the constructor assigned.
                SoilTest obj = new SoilTest(revision.DBInfo, sourceOBJ.SoilTestID);
                obj.SoilTestID = sourceOBJ.SoilTestID;

                Revision obj_Revision = null;

                // Deletes skip all field copying, Result_JSON included, so the saved row takes
                // only its ID and Deleted flag from the payload.
                if (revision.Deleted == false) {

                    obj.SoilTestFieldAreaID = sourceOBJ.SoilTestFieldAreaID;
                    obj.SoilTestSampleNameID = sourceOBJ.SoilTestSampleNameID;
                    obj.FieldID = sourceOBJ.FieldID;
                    obj.GPSLocationID = sourceOBJ.GPSLocationID;
                    obj.SoilTestSampleNameRaw = sourceOBJ.SoilTestSampleNameRaw;
                    obj.ReportNumber = sourceOBJ.ReportNumber;
                    // Marks the report date as UTC without converting it: 14:30 from the payload
                    // remains 14:30, now tagged UTC. ImportDate below is handled the same way.
                    obj.ReportDate = DateTime.SpecifyKind(sourceOBJ.ReportDate, DateTimeKind.Utc);
                    double percentOfField = 0.0;
                    // Unparseable or missing text leaves percentOfField at 0 because TryParse
                    // zeroes its out value on failure. So "25" stores 25.0 and "" stores 0.0
                    // without aborting the revision; parsing follows the current culture.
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
                    // Result_JSON is the one field this V3 path copies beyond the V2 shape. It is
                    // stored as given, with no parsing or validation here.
                    obj.Result_JSON = sourceOBJ.Result_JSON;
                }


                //if the source object has been deleted in the field
                obj.Deleted = revision.Deleted;
                // Deleted is set before the revision is built, so the revision is made from the
                // row's final state. The revision is then the argument Save needs.
                obj_Revision = revision.ToDatabaseRevision(sourceOBJ.SoilTestID, obj);


                // Save is handed the revision together with the row. If it throws, Success stays
                // false and the catch records why.
                obj.Save(obj_Revision);
                toReturn.Success = true;
            } catch (Exception ex) {
                toReturn.Success = false;
                // ex.ToString() keeps the exception type, message and stack trace. The V3 prefix
                // separates these failures from those of the V2 soil-test factory in the same log.
                toReturn.ErrorMessage = "Obj_SoilTest_V3_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return toReturn;
        }
        /// <summary>
        /// Same mapping as the overload above, but the data is only queued: a filled row and its
        /// revision are appended to the caller's list and nothing is saved. Fields are copied even
        /// for deletes, so a deleted row still carries the payload values along with Deleted set to
        /// true. A null list makes Add throw, which returns as a failure.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates) {
            ProcessRevisionResult toReturn = new ProcessRevisionResult();

            try {
                Obj_SoilTest_V3 sourceOBJ = JsonConvert.DeserializeObject<Obj_SoilTest_V3>(revision.ObjectData); //get the object data from the revision in json format

                // Built with no DBInfo, this row is a plain value holder. Its TableName is what
                // the fast revision uses to point at the table.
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
                // Same fallback as above: text that fails to parse, such as "abc", gives 0.0
                // rather than an error.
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
                // Result_JSON is copied here unconditionally, unlike the direct-save overload,
                // where it is skipped for deletes.
                obj.Result_JSON = sourceOBJ.Result_JSON;

                //if the source object has been deleted in the field
                obj.Deleted = revision.Deleted;
                // The revision references the record by SoilTestID and TableName only, so it is
                // built without the row object or the revision's DBInfo.
                Revision_FastUpdate obj_Revision = revision.ToDatabaseRevisionFast(sourceOBJ.SoilTestID, obj.TableName);


                // The adds come last, after all the mapping steps that can fail, so an error
                // earlier adds nothing. The row is added immediately before its revision.
                FastUpdates.Add(obj);
                FastUpdates.Add(obj_Revision);
                toReturn.Success = true;
            } catch (Exception ex) {
                toReturn.Success = false;
                toReturn.ErrorMessage = "Obj_SoilTest_V3_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return toReturn;
        }
    }
}
