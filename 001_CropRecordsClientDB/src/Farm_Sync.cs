/*
 * Converts farm records to and from the versioned sync objects used for revision-based
 * synchronization. On the outgoing side, Farm_Sync loads a Farm_Desktop for a revision's row ID
 * and copies its fields into an Obj_Farm_V10, which matches the LatestVersion of 10 it declares.
 * On the incoming side, Obj_Farm_Factory routes each revision by ObjectVersion to a per-version
 * factory. That factory deserializes the JSON ObjectData into its own object shape and either
 * saves a Farm_Desktop at once or appends a Farm_FastUpdate and a revision entry to a list the
 * caller passes in. Older shapes carry fewer fields, and their factories copy only those.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB.YieldPotentialProgram;
using CropRecordsClientDB.YieldPotentialProgram.FarmSummaryImages;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Data.SQLite;
using System.Runtime;

namespace CropRecordsClientDB
{
    #region Sync

    /// <summary>
    /// The attribute ties this class to the name "farms"; the constructor sets ObjectName,
    /// ObjectNamePlural and LatestVersion 10, matching the Obj_Farm_V10 that ToSyncObject builds.
    /// </summary>
    [Attribute_SyncObjectName_Revision("farms")]
    public class Farm_Sync : IObj_Sync
    {
        public Farm_Sync() { ObjectName = "farm"; ObjectNamePlural = "farms"; LatestVersion = 10; }

        /// <summary>
        /// Builds a Farm_Desktop from the revision's database info and row ID and delegates to
        /// ToSyncObject, passing the revision along so its Deleted flag is considered.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            // FarmID is assigned from RowID after construction as well, so the outgoing object
            // always carries the revision's row ID.
            var farm = new Farm_Desktop(revision.DBInfo, revision.RowID) { FarmID = revision.RowID };
            return ToSyncObject(farm, revision);
        }

        /// <summary>
        /// Produces an Obj_Farm_V10 that always carries FarmID; the other fields are copied only
        /// when neither the farm nor the revision is marked deleted, so a deletion goes out as an
        /// ID with the remaining fields left at their defaults. If any step throws, the empty catch
        /// discards the exception and the method returns null.
        /// </summary>
        public static object ToSyncObject(Farm_Desktop farm, Revision revision)
        {
            object retSyncObj = null;
            try
            {
                // FarmID is set before the deleted check so that deleted farms still carry their
                // ID.
                var farmData_V10 = new Obj_Farm_V10() { FarmID = farm.FarmID };

                if ((farm.Deleted == false) && (revision.Deleted == false))
                {
                    // Acres is sent as text with at most two decimals and the invariant culture's
                    // separator. For example, 12.345 becomes "12.35" and 40.0 becomes "40".
                    farmData_V10.Acres = farm.Acres.ToString("0.##", CultureInfo.InvariantCulture);
                    farmData_V10.FarmName = farm.FarmName;
                    farmData_V10.Location = farm.Location;
                    farmData_V10.TimeZone = farm.TimeZone;
                    farmData_V10.OwnedByCompanyID = farm.OwnedByCompanyID;
                    farmData_V10.FileSyncDirectoryName = farm.FileSyncDirectoryName;
                    farmData_V10.TestFarm = farm.TestFarm;
                    farmData_V10.Country = farm.Country;
                    farmData_V10.Province = farm.Province;
                    farmData_V10.City = farm.City;
                    farmData_V10.ListInDirectory = farm.ListInDirectory;
                    farmData_V10.UTMZone = farm.UTMZone;
                    farmData_V10.YardLandLocation = farm.YardLandLocation;
                    farmData_V10.RMName = farm.RMName;
                    farmData_V10.RMNumber = farm.RMNumber;
                    farmData_V10.GeneralNotes = farm.GeneralNotes;
                    farmData_V10.PrimaryServiceProviderID = farm.PrimaryServiceProviderID;
                    farmData_V10.SoilTestPrefix = farm.SoilTestPrefix;
                    farmData_V10.SoilTestSampleDepth0 = farm.SoilTestSampleDepth0;
                    farmData_V10.SoilTestSampleDepth1 = farm.SoilTestSampleDepth1;
                    farmData_V10.SoilTestSampleUnit = farm.SoilTestSampleUnit;
                    farmData_V10.PolygridSoilTestAreaPerSampleDefault = farm.PolygridSoilTestAreaPerSampleDefault;
                    farmData_V10.PolygridSoilTestSampleLocationSelectionStrategyDefault = farm.PolygridSoilTestSampleLocationSelectionStrategyDefault;
                    farmData_V10.AcresUnit = farm.AcresUnit;
                    farmData_V10.ShortFarmName = farm.ShortFarmName;
                }

                retSyncObj = farmData_V10;
            }
            catch
            {
            }

            return retSyncObj;
        }
    }
    #endregion

    #region Factory
    /// <summary>
    /// Receives incoming farm revisions under the name "farm" and dispatches each one to a
    /// version-specific factory.
    /// </summary>
    [Attribute_SyncObjectName_Received("farm")]
    [SRDISingleton]
    internal class Obj_Farm_Factory : IObj_Factory
    {
        private Obj_Farm_V1_Factory farmV1Factory;
        private Obj_Farm_V2_Factory farmV2Factory;
        private Obj_Farm_V3_Factory farmV3Factory;
        private Obj_Farm_V4_Factory farmV4Factory;
        private Obj_Farm_V5_Factory farmV5Factory;
        private Obj_Farm_V6_Factory farmV6Factory;
        private Obj_Farm_V7_Factory farmV7Factory;
        private Obj_Farm_V8_Factory farmV8Factory;
        private Obj_Farm_V9_Factory farmV9Factory;
        private Obj_Farm_V10_Factory farmV10Factory;
        /// <summary>
        /// Stores one factory for each of versions 1 to 10; ProcessRevision picks from them.
        /// </summary>
        public Obj_Farm_Factory(Obj_Farm_V1_Factory obj_Farm_V1_Factory, Obj_Farm_V2_Factory obj_Farm_V2_Factory, Obj_Farm_V3_Factory obj_Farm_V3_Factory, Obj_Farm_V4_Factory obj_Farm_V4_Factory, Obj_Farm_V5_Factory obj_Farm_V5_Factory, Obj_Farm_V6_Factory obj_Farm_V6_Factory, Obj_Farm_V7_Factory obj_Farm_V7_Factory, Obj_Farm_V8_Factory obj_Farm_V8_Factory, Obj_Farm_V9_Factory obj_Farm_V9_Factory, Obj_Farm_V10_Factory obj_Farm_V10_Factory)
        {
            farmV1Factory = obj_Farm_V1_Factory;
            farmV2Factory = obj_Farm_V2_Factory;
            farmV3Factory = obj_Farm_V3_Factory;
            farmV4Factory = obj_Farm_V4_Factory;
            farmV5Factory = obj_Farm_V5_Factory;
            farmV6Factory = obj_Farm_V6_Factory;
            farmV7Factory = obj_Farm_V7_Factory;
            farmV8Factory = obj_Farm_V8_Factory;
            farmV9Factory = obj_Farm_V9_Factory;
            farmV10Factory = obj_Farm_V10_Factory;
        }
        /// <summary>
        /// Only the overload with the FastUpdates list is called, so revisions that come through
        /// here are queued instead of saved directly. For example, ObjectVersion 2 goes to
        /// farmV2Factory, while any value outside 1 to 9, such as 0, 10 or 11, falls to
        /// farmV10Factory and is parsed as the V10 shape.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
                return farmV1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 2)
                return farmV2Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 3)
                return farmV3Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 4)
                return farmV4Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 5)
                return farmV5Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 6)
                return farmV6Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 7)
                return farmV7Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 8)
                return farmV8Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 9)
                return farmV9Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return farmV10Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    /// <summary>
    /// Applies version 10 farm payloads: one overload saves a Farm_Desktop directly, and the other
    /// only appends fast-update entries to the caller's list.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Farm_V10_Factory
    {
        /// <summary>
        /// Deserializes ObjectData as Obj_Farm_V10, copies every V10 field onto a Farm_Desktop
        /// built for obj.FarmID, and saves it with a database revision made from the populated
        /// farm. Any exception, including malformed JSON or a null payload, is caught and reported
        /// through Success=false and an ErrorMessage that holds the exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var ret = new ProcessRevisionResult();

            try
            {
                var obj = JsonConvert.DeserializeObject<Obj_Farm_V10>(revision.ObjectData);

                var farm = new Farm_Desktop(revision.DBInfo, obj.FarmID);

                farm.FarmID = obj.FarmID;

                var farmAcres = 0.0;
                // If Acres does not parse as a double under the invariant culture, the farm keeps
                // its existing acreage and is not set to 0.
                if (double.TryParse(obj.Acres, NumberStyles.Float, CultureInfo.InvariantCulture, out farmAcres)) { farm.Acres = farmAcres; }
                farm.FarmName = obj.FarmName;
                farm.Location = obj.Location;
                farm.TimeZone = obj.TimeZone;
                farm.OwnedByCompanyID = obj.OwnedByCompanyID;
                farm.FileSyncDirectoryName = obj.FileSyncDirectoryName;
                farm.TestFarm = obj.TestFarm;
                farm.Country = obj.Country;
                farm.Province = obj.Province;
                farm.City = obj.City;
                farm.ListInDirectory = obj.ListInDirectory;
                farm.UTMZone = obj.UTMZone;
                farm.YardLandLocation = obj.YardLandLocation;
                farm.RMName = obj.RMName;
                farm.RMNumber = obj.RMNumber;
                farm.GeneralNotes = obj.GeneralNotes;
                farm.PrimaryServiceProviderID = obj.PrimaryServiceProviderID;
                farm.SoilTestPrefix = obj.SoilTestPrefix;
                farm.SoilTestSampleDepth0 = obj.SoilTestSampleDepth0;
                farm.SoilTestSampleDepth1 = obj.SoilTestSampleDepth1;
                farm.SoilTestSampleUnit = obj.SoilTestSampleUnit;
                farm.PolygridSoilTestAreaPerSampleDefault = obj.PolygridSoilTestAreaPerSampleDefault;
                farm.PolygridSoilTestSampleLocationSelectionStrategyDefault = obj.PolygridSoilTestSampleLocationSelectionStrategyDefault;
                farm.AcresUnit = obj.AcresUnit;
                farm.ShortFarmName = obj.ShortFarmName;
                // Deleted comes from the revision, not from the payload, which pairs with
                // ToSyncObject sending only the ID for deleted farms.
                farm.Deleted = revision.Deleted;

                // The database revision is built from the farm after all its fields are set, and
                // it is then passed to Save.
                var dbRevision = revision.ToDatabaseRevision(obj.FarmID, farm);

                farm.Save(dbRevision);

                ret.Success = true;
            }
            catch (Exception ex)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Farm_V10_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return ret;
        }

        /// <summary>
        /// Builds a Farm_FastUpdate from the V10 payload and appends it and a revision entry to
        /// FastUpdates; nothing is saved here, and no farm is loaded. There is no try/catch, so a
        /// JSON or null-payload exception reaches the caller, and this method never assigns Success
        /// or ErrorMessage on the result it returns.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var ret = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_Farm_V10>(revision.ObjectData);

            var fastUpdate = new Farm_FastUpdate();

            fastUpdate.FarmID = obj.FarmID;
            fastUpdate.FarmName = obj.FarmName;
            fastUpdate.Location = obj.Location;
            fastUpdate.TimeZone = obj.TimeZone;
            fastUpdate.FileSyncDirectoryName = obj.FileSyncDirectoryName;
            fastUpdate.TestFarm = obj.TestFarm;
            fastUpdate.Country = obj.Country;
            fastUpdate.Province = obj.Province;
            fastUpdate.City = obj.City;
            fastUpdate.ListInDirectory = obj.ListInDirectory;
            fastUpdate.OwnedByCompanyID = obj.OwnedByCompanyID;
            var farmAcres = 0.0;
            // Uses the same invariant-culture Float parse as the save path: "12.5" and "1e3"
            // parse, but "1,234" does not, and then Acres stays at whatever Farm_FastUpdate starts
            // with.
            if (double.TryParse(obj.Acres, NumberStyles.Float, CultureInfo.InvariantCulture, out farmAcres)) { fastUpdate.Acres = farmAcres; }
            fastUpdate.UTMZone = obj.UTMZone;
            fastUpdate.YardLandLocation = obj.YardLandLocation;
            fastUpdate.RMName = obj.RMName;
            fastUpdate.RMNumber = obj.RMNumber;
            fastUpdate.GeneralNotes = obj.GeneralNotes;
            fastUpdate.PrimaryServiceProviderID = obj.PrimaryServiceProviderID;
            fastUpdate.SoilTestPrefix = obj.SoilTestPrefix;
            fastUpdate.SoilTestSampleDepth0 = obj.SoilTestSampleDepth0;
            fastUpdate.SoilTestSampleDepth1 = obj.SoilTestSampleDepth1;
            fastUpdate.SoilTestSampleUnit = obj.SoilTestSampleUnit;
            fastUpdate.PolygridSoilTestAreaPerSampleDefault = obj.PolygridSoilTestAreaPerSampleDefault;
            fastUpdate.PolygridSoilTestSampleLocationSelectionStrategyDefault = obj.PolygridSoilTestSampleLocationSelectionStrategyDefault;
            fastUpdate.AcresUnit = obj.AcresUnit;
            fastUpdate.ShortFarmName = obj.ShortFarmName;
            fastUpdate.Deleted = revision.Deleted;

            // The revision entry is keyed by the farm ID and the fast update's TableName, so it
            // names the same row that the fast update targets.
            var dbRevision = revision.ToDatabaseRevisionFast(obj.FarmID, fastUpdate.TableName);

            FastUpdates.Add(fastUpdate);

            // The farm row is appended before its revision entry, and both go onto the same list
            // in that order.
            FastUpdates.Add(dbRevision);

            return ret;
        }
    }
    /// <summary>
    /// Applies version 1 payloads, which carry only FarmID, Acres, FarmName, Location, TimeZone and
    /// OwnedByCompanyID; no other farm field is assigned.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Farm_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var ret = new ProcessRevisionResult();

            try
            {
                var obj = JsonConvert.DeserializeObject<Obj_Farm_V1>(revision.ObjectData);

                var farm = new Farm_Desktop(revision.DBInfo, obj.FarmID);

                farm.FarmID = obj.FarmID;

                var farmAcres = 0.0;
                // Unlike V10, Acres is parsed with the current culture and the default number
                // styles, so the same text can read differently depending on the machine's culture
                // settings.
                if (double.TryParse(obj.Acres, out farmAcres)) { farm.Acres = farmAcres; }
                farm.FarmName = obj.FarmName;
                farm.Location = obj.Location;
                farm.TimeZone = obj.TimeZone;
                farm.OwnedByCompanyID = obj.OwnedByCompanyID;
                farm.Deleted = revision.Deleted;

                var dbRevision = revision.ToDatabaseRevision(obj.FarmID, farm);

                farm.Save(dbRevision);

                ret.Success = true;
            }
            catch (Exception ex)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Farm_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return ret;
        }

        /// <summary>
        /// Appends a Farm_FastUpdate that holds only the V1 fields plus Deleted, followed by its
        /// revision entry; as in V10, exceptions are not caught.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var ret = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_Farm_V1>(revision.ObjectData);

            var fastUpdate = new Farm_FastUpdate();

            fastUpdate.FarmID = obj.FarmID;
            fastUpdate.FarmName = obj.FarmName;
            fastUpdate.Location = obj.Location;
            fastUpdate.TimeZone = obj.TimeZone;
            fastUpdate.OwnedByCompanyID = obj.OwnedByCompanyID;
            var farmAcres = 0.0;
            if (double.TryParse(obj.Acres, out farmAcres)) { fastUpdate.Acres = farmAcres; }
            fastUpdate.Deleted = revision.Deleted;

            var dbRevision = revision.ToDatabaseRevisionFast(obj.FarmID, fastUpdate.TableName);

            FastUpdates.Add(fastUpdate);

            FastUpdates.Add(dbRevision);

            return ret;
        }
    }
    /// <summary>
    /// Version 2 adds FileSyncDirectoryName, TestFarm, Country, Province, City and ListInDirectory
    /// to the V1 fields; the soil-test, UTM, RM, notes and later fields are not in this shape and
    /// are not assigned.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Farm_V2_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var ret = new ProcessRevisionResult();

            try
            {
                var obj = JsonConvert.DeserializeObject<Obj_Farm_V2>(revision.ObjectData);

                var farm = new Farm_Desktop(revision.DBInfo, obj.FarmID);

                farm.FarmID = obj.FarmID;

                var farmAcres = 0.0;
                // Parsed with the current culture, as in V1, not with the invariant culture that
                // V10 uses.
                if (double.TryParse(obj.Acres, out farmAcres)) { farm.Acres = farmAcres; }
                farm.FarmName = obj.FarmName;
                farm.Location = obj.Location;
                farm.TimeZone = obj.TimeZone;
                farm.OwnedByCompanyID = obj.OwnedByCompanyID;
                farm.FileSyncDirectoryName = obj.FileSyncDirectoryName;
                farm.TestFarm = obj.TestFarm;
                farm.Country = obj.Country;
                farm.Province = obj.Province;
                farm.City = obj.City;
                farm.ListInDirectory = obj.ListInDirectory;
                farm.Deleted = revision.Deleted;

                var dbRevision = revision.ToDatabaseRevision(obj.FarmID, farm);

                farm.Save(dbRevision);

                ret.Success = true;
            }
            catch (Exception ex)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_Farm_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return ret;
        }

        /// <summary>
        /// Fast-update counterpart for V2: it copies the same V2 fields plus Deleted and appends
        /// the row and its revision entry, with no exception handling.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var ret = new ProcessRevisionResult();

            var obj = JsonConvert.DeserializeObject<Obj_Farm_V2>(revision.ObjectData);

            var fastUpdate = new Farm_FastUpdate();

            fastUpdate.FarmID = obj.FarmID;
            fastUpdate.FarmName = obj.FarmName;
            fastUpdate.Location = obj.Location;
            fastUpdate.TimeZone = obj.TimeZone;
            fastUpdate.FileSyncDirectoryName = obj.FileSyncDirectoryName;
            fastUpdate.TestFarm = obj.TestFarm;
            fastUpdate.Country = obj.Country;
            fastUpdate.Province = obj.Province;
            fastUpdate.City = obj.City;
            fastUpdate.ListInDirectory = obj.ListInDirectory;
            fastUpdate.OwnedByCompanyID = obj.OwnedByCompanyID;
            var farmAcres = 0.0;
            if (double.TryParse(obj.Acres, out farmAcres)) { fastUpdate.Acres = farmAcres; }
            fastUpdate.Deleted = revision.Deleted;

            var dbRevision = revision.ToDatabaseRevisionFast(obj.FarmID, fastUpdate.TableName);

            FastUpdates.Add(fastUpdate);

            FastUpdates.Add(dbRevision);

            return ret;
        }
    }
    #endregion
}
