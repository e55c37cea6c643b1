/*
 * Applies a received V5 fertilizer revision to the local database. Both overloads deserialize the
 * JSON payload, copy its fields when the revision is not deleted, and set the deleted flag. The
 * first overload loads the existing Fertilizer and saves it with the converted revision. The
 * second builds a Fertilizer_FastUpdate and appends it and its fast revision to the caller's list
 * for a later batched write. Failures are caught and returned as an unsuccessful result holding
 * the exception text.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Globalization;
using CropRecordsPCL;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_Fertilizer_V5_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // A payload that fails to deserialize throws into the catch below, giving Success
                // false.
                Obj_Fertilizer_V5 o = JsonConvert.DeserializeObject<Obj_Fertilizer_V5>(revision.ObjectData);

                // save fertilizer

                Fertilizer fertilizer = new Fertilizer(revision.DBInfo, o.FertilizerID);
                // The key comes from the payload, whatever the constructor left in the object.
                fertilizer.FertilizerID = o.FertilizerID;

                // For a deleted revision only the key and the deleted flag are set; the other
                // fields keep the values loaded from the database.
                if (revision.Deleted == false)
                {
                    fertilizer.FertilizerName = o.FertilizerName;
                    fertilizer.Description = o.Description;
                    int nitrogen;
                    // N, P, K and S arrive as text and are parsed as integers with the current
                    // culture. "12" sets 12, while "12.5" or empty text fails and the loaded value
                    // is kept.
                    if (int.TryParse(o.N, out nitrogen))
                    {
                        fertilizer.N = nitrogen;
                    }
                    int phosporus;
                    if (int.TryParse(o.P, out phosporus))
                    {
                        fertilizer.P = phosporus;
                    }
                    int potassium;
                    if (int.TryParse(o.K, out potassium))
                    {
                        fertilizer.K = potassium;
                    }
                    int sulfur;
                    if (int.TryParse(o.S, out sulfur))
                    {
                        fertilizer.S = sulfur;
                    }
                    // The remaining nutrients are copied without conversion.
                    fertilizer.Cu = o.Cu;
                    fertilizer.B = o.B;
                    fertilizer.Zn = o.Zn;
                    fertilizer.Mn = o.Mn;
                    fertilizer.Fe = o.Fe;
                    fertilizer.Mg = o.Mg;
                    fertilizer.Ca = o.Ca;
                    double gallons;
                    // Parsed with the invariant culture, so a value reads the same
                    // regardless of the device's locale settings.
                    if (double.TryParse(o.GallonsUSPerTonne, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out gallons))
                    {
                        fertilizer.GallonsUSPerTonne = gallons;
                    }
                    fertilizer.Obsolete = o.Obsolete;
                    fertilizer.Liquid = o.Liquid;
                    fertilizer.ColDescLine1 = o.ColDescLine1;
                    fertilizer.ColDescLine2 = o.ColDescLine2;
                    fertilizer.DefaultUnits = o.DefaultUnits;
                    fertilizer.DefaultUnitsMetric = o.DefaultUnitsMetric;
                    fertilizer.VRShortName = o.VRShortName;
                    fertilizer.Packaging = o.Packaging;
                }

                // The deleted flag comes from the revision, not from the payload.
                fertilizer.Deleted = revision.Deleted;

                // Builds the database revision keyed by the fertilizer ID and hands it to Save.
                Revision databaseRevision = revision.ToDatabaseRevision(o.FertilizerID, fertilizer);

                // save
                fertilizer.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                // ex.ToString() puts the exception type and stack trace into the message.
                result.Success = false;
                result.ErrorMessage = "Obj_Fertilizer_V5_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// In this batched variant nothing is written here; the row and its revision are added to
        /// FastUpdates for the caller to write.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_Fertilizer_V5 o = JsonConvert.DeserializeObject<Obj_Fertilizer_V5>(revision.ObjectData);

                Fertilizer_FastUpdate fertilizer = new Fertilizer_FastUpdate();
                // Starts from a new object instead of a loaded row, so any field the payload does
                // not set keeps the object's initial value, not the stored one.
                fertilizer.FertilizerID = o.FertilizerID;

                if (revision.Deleted == false)
                {
                    fertilizer.FertilizerName = o.FertilizerName;
                    fertilizer.Description = o.Description;
                    int nitrogen;
                    // Uses the same integer parsing as the first overload; on failure the field
                    // keeps its initial value.
                    if (int.TryParse(o.N, out nitrogen))
                    {
                        fertilizer.N = nitrogen;
                    }
                    int phosporus;
                    if (int.TryParse(o.P, out phosporus))
                    {
                        fertilizer.P = phosporus;
                    }
                    int potassium;
                    if (int.TryParse(o.K, out potassium))
                    {
                        fertilizer.K = potassium;
                    }
                    int sulfur;
                    if (int.TryParse(o.S, out sulfur))
                    {
                        fertilizer.S = sulfur;
                    }
                    fertilizer.Cu = o.Cu;
                    fertilizer.B = o.B;
                    fertilizer.Zn = o.Zn;
                    fertilizer.Mn = o.Mn;
                    fertilizer.Fe = o.Fe;
                    fertilizer.Mg = o.Mg;
                    fertilizer.Ca = o.Ca;
                    double gallons;
                    // Float with AllowThousands reads "1,234.5" as 1234.5 in the invariant
                    // culture; text that does not parse leaves the field unchanged.
                    if (double.TryParse(o.GallonsUSPerTonne, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out gallons))
                    {
                        fertilizer.GallonsUSPerTonne = gallons;
                    }
                    fertilizer.Obsolete = o.Obsolete;
                    fertilizer.Liquid = o.Liquid;
                    fertilizer.ColDescLine1 = o.ColDescLine1;
                    fertilizer.ColDescLine2 = o.ColDescLine2;
                    fertilizer.DefaultUnits = o.DefaultUnits;
                    fertilizer.DefaultUnitsMetric = o.DefaultUnitsMetric;
                    fertilizer.VRShortName = o.VRShortName;
                    fertilizer.Packaging = o.Packaging;
                }

                fertilizer.Deleted = revision.Deleted;

                // The fast revision is keyed by the fertilizer ID and the fast row's table name.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(o.FertilizerID, fertilizer.TableName);

                // save

                FastUpdates.Add(fertilizer);
                // The row is added before its revision. Both are added only after the payload has
                // been read, so a payload that fails to deserialize leaves the list unchanged.
                FastUpdates.Add(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Fertilizer_V5_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }
}
