/*
 * Converts one version 1 soil test revision into a SoilTest_FastUpdate row holding the lab values,
 * import details and report metadata. It appends that row and its revision record to the caller's
 * list. Dates are re-tagged as UTC and the percent-of-field text is parsed to a number along the
 * way. Every error is caught and returned as a failed ProcessRevisionResult instead of being
 * thrown.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 1 "soiltest" revisions in the batched path: the row and its revision record are queued in FastUpdates, nothing is written here. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_SoilTest_V1_Factory
    {
        /// <summary>
        /// The result is Success true once both entries are appended. Otherwise it is Success false
        /// with this factory's name and the caught exception's full text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_SoilTest_V1>(revision.ObjectData);
                var row = new SoilTest_FastUpdate();
                row.SoilTestID = syncObject.SoilTestID;
                // A deletion skips all lab values, dates and import details, which keep
                // SoilTest_FastUpdate's defaults.
                if (!revision.Deleted)
                {
                    row.SoilTestFieldAreaID = syncObject.SoilTestFieldAreaID;
                    row.SoilTestSampleNameID = syncObject.SoilTestSampleNameID;
                    row.FieldID = syncObject.FieldID;
                    row.GPSLocationID = syncObject.GPSLocationID;
                    row.SoilTestSampleNameRaw = syncObject.SoilTestSampleNameRaw;
                    row.ReportNumber = syncObject.ReportNumber;
                    // SpecifyKind only re-labels the value and does not convert it. For example, a
                    // payload time of 14:00 with Unspecified kind stays 14:00, now marked as UTC.
                    row.ReportDate = DateTime.SpecifyKind(syncObject.ReportDate, DateTimeKind.Utc);
                    // PercentOfField arrives as text. A value of "25" parses to 25.0 and is
                    // stored. Null or non-numeric text such as "n/a" makes TryParse return false,
                    // so the row keeps its default and no error is raised. Parsing follows the
                    // current culture's number format.
                    if (double.TryParse(syncObject.PercentOfField, out double percentOfField))
                    {
                        row.PercentOfField = percentOfField;
                    }
                    row.ImportPath = syncObject.ImportPath;
                    row.ImportType = syncObject.ImportType;
                    row.ImportFileName = syncObject.ImportFileName;
                    // Like ReportDate, the import date is marked UTC without any shift of its
                    // clock value.
                    row.ImportDate = DateTime.SpecifyKind(syncObject.ImportDate, DateTimeKind.Utc);
                    row.ImportDescription = syncObject.ImportDescription;
                    row.UseForNYear = syncObject.UseForNYear;
                    row.OMPercent = syncObject.OMPercent;
                    row.P = syncObject.P;
                    row.pH = syncObject.pH;
                    row.NO3 = syncObject.NO3;
                    row.K = syncObject.K;
                    row.Cu = syncObject.Cu;
                    row.B = syncObject.B;
                    row.Mn = syncObject.Mn;
                    row.Zn = syncObject.Zn;
                    row.S = syncObject.S;
                    row.Cl = syncObject.Cl;
                    row.Salinity = syncObject.Salinity;
                    row.Texture = syncObject.Texture;
                    row.BrayP1_ppm = syncObject.BrayP1_ppm;
                    row.Magnesium_ppm = syncObject.Magnesium_ppm;
                    row.Calcium_ppm = syncObject.Calcium_ppm;
                    row.Iron_ppm = syncObject.Iron_ppm;
                    row.Aluminum_ppm = syncObject.Aluminum_ppm;
                    row.Na_ppm = syncObject.Na_ppm;
                    row.P_SaturationPercent = syncObject.P_SaturationPercent;
                    row.Mg_Percent = syncObject.Mg_Percent;
                    row.Ca_Percent = syncObject.Ca_Percent;
                    row.H_Percent = syncObject.H_Percent;
                    row.Na_Percent = syncObject.Na_Percent;
                    row.K_Percent = syncObject.K_Percent;
                    row.SampleDepth = syncObject.SampleDepth;
                    row.LabNumber = syncObject.LabNumber;
                    row.pH_Buffer = syncObject.pH_Buffer;
                    row.KperMg = syncObject.KperMg;
                    row.CEC = syncObject.CEC;
                    row.NO3SubSoil = syncObject.NO3SubSoil;
                    row.SalinitySubSoil = syncObject.SalinitySubSoil;
                    row.Bicarb = syncObject.Bicarb;
                    row.P_Olsen = syncObject.P_Olsen;
                    row.P_MK = syncObject.P_MK;
                    row.S_SubSoil_ppm = syncObject.S_SubSoil_ppm;
                    row.ImportedByFarmContactID = syncObject.ImportedByFarmContactID;
                    row.VariableRatePrescriptionID = syncObject.VariableRatePrescriptionID;
                }
                // Set after the copy block, so deletions and updates both carry the revision's
                // flag.
                row.Deleted = revision.Deleted;

                // If building the revision record throws on the next line, this row is already
                // queued while the result reports failure.
                FastUpdates.Add(row);
                // The revision record uses the payload's SoilTestID and the row's TableName, so it
                // refers to the same row just queued.
                FastUpdates.Add(revision.ToDatabaseRevisionFast(syncObject.SoilTestID, row.TableName));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_SoilTest_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
