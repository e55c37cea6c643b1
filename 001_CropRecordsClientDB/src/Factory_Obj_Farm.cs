/*
 * Applies synced farm revisions to the local client database, with one factory class for each farm
 * payload version from V3 to V9. Each later class copies the fields of the one before it plus a
 * few more. Every class offers two overloads of ProcessRevision. The first deserializes the
 * revision's JSON ObjectData, copies the payload fields onto a Farm_Desktop bound to
 * revision.DBInfo and the farm ID, derives a database revision from that object and saves both,
 * turning any exception into a failed result. The second copies the same fields into a
 * Farm_FastUpdate row, derives a revision row from the row's table name, and appends both rows to
 * a caller-supplied list instead of saving; the classes hold no state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Scrutor;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Handles farm revisions whose ObjectData has the Obj_Farm_V3 shape. It has no fields, so one
    /// shared instance can serve every call. Fields that later versions add (yard land location, RM
    /// details, notes, service provider, soil test settings, acres unit) are never assigned here,
    /// so a V3 revision leaves them as the target object already holds them.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Farm_V3_Factory
    {

        /// <summary>
        /// Applies one revision straight to the database: parse the payload, fill a Farm_Desktop,
        /// derive a Revision from it, then Save. Failures inside the try block do not throw;
        /// callers must check Success and read ErrorMessage instead.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            try
            {
                // The JSON must match the Obj_Farm_V3 shape. Malformed text throws inside the try
                // and is reported through ErrorMessage. A payload of JSON null yields a null
                // object, which then fails on the FarmID access below and is reported the same
                // way.
                Obj_Farm_V3 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V3>(revision.ObjectData);


                // The object is tied to the database described by revision.DBInfo and to the
                // payload's farm ID. FarmID is also assigned explicitly on the next line, so the
                // object carries the payload's ID whatever the constructor did.
                Farm_Desktop localObject = new Farm_Desktop(revision.DBInfo, remoteObject.FarmID);
                localObject.FarmID = remoteObject.FarmID;
                double Acres = 0;
                // Acres travels as text in the payload. For "160.5", TryParse returns true and
                // 160.5 is stored. For null, an empty string or "n/a", it returns false and Acres
                // is not assigned, leaving the object's existing value. Parsing follows the
                // current culture, so decimal separators are read according to the device
                // settings.
                if (Double.TryParse(remoteObject.Acres, out Acres)) { localObject.Acres = Acres; }
         
                localObject.FarmName = remoteObject.FarmName;
                localObject.Location = remoteObject.Location;                
                localObject.TimeZone = remoteObject.TimeZone;
                localObject.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
                localObject.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
                localObject.TestFarm = remoteObject.TestFarm;
                localObject.Country = remoteObject.Country;
                localObject.Province = remoteObject.Province;
                localObject.City = remoteObject.City;
                localObject.ListInDirectory = remoteObject.ListInDirectory;
                localObject.UTMZone = remoteObject.UTMZone;
                // The deleted flag comes from the revision envelope, not from the payload, so a
                // deletion arrives through this same save path with Deleted set.
                localObject.Deleted = revision.Deleted;

                // The revision is derived only after every field, including Deleted, is set,
                // because it receives the populated localObject. Moving this above the assignments
                // would hand it a partly filled object.
                Revision databaseRevision = revision.ToDatabaseRevision(remoteObject.FarmID, localObject);

                // The object and its revision are persisted in one call. Any database error thrown
                // here is caught below, and the result stays unsuccessful.
                localObject.Save(databaseRevision);

                rtnVal.Success = true;

            }
            catch (Exception ex)
            {
                rtnVal.Success = false;
                // The prefix names the failing factory. Exception.ToString adds the exception
                // type, message, stack trace and any inner exceptions, so the text can be long.
                rtnVal.ErrorMessage = "Obj_Farm_V3_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return rtnVal;

        }

        /// <summary>
        /// Batch variant: it does no database work itself and only builds rows for a later bulk
        /// write. There is no try/catch here, so a malformed payload throws to the caller and
        /// nothing is appended. The useful output is the two rows added to FastUpdates; the
        /// returned result is a fresh object.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            // Unlike in the direct overload, a deserialization failure propagates as an exception
            // to the caller. So does a JSON null payload, whose null object fails at FarmID below.
            Obj_Farm_V3 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V3>(revision.ObjectData);

            Farm_FastUpdate objectRow = new Farm_FastUpdate();
            objectRow.FarmID = remoteObject.FarmID;
            objectRow.FarmName = remoteObject.FarmName;
            objectRow.Location = remoteObject.Location;
            objectRow.TimeZone = remoteObject.TimeZone;
            objectRow.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
            objectRow.TestFarm = remoteObject.TestFarm;
            objectRow.Country = remoteObject.Country;
            objectRow.Province = remoteObject.Province;
            objectRow.City = remoteObject.City;
            objectRow.ListInDirectory = remoteObject.ListInDirectory;
            objectRow.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
            double Acres = 0;
            // The parsing rule is the same as on the direct path. "40" gives 40.0, while
            // unparseable text leaves Acres at whatever value a new Farm_FastUpdate starts with.
            if (Double.TryParse(remoteObject.Acres, out Acres)) { objectRow.Acres = Acres; }
            
            objectRow.UTMZone = remoteObject.UTMZone;
            objectRow.Deleted = revision.Deleted;

            // The revision row is keyed by the farm ID and the row's own TableName, so it names
            // the table the paired object row belongs to.
            Revision_FastUpdate revisionRow = revision.ToDatabaseRevisionFast(remoteObject.FarmID, objectRow.TableName);

            // The object row is appended before its revision row, and the pair stays adjacent in
            // the list, so whatever writes the list later sees them in this order. Only Add is
            // called, so the caller's list reference is not replaced.
            FastUpdates.Add(objectRow);
            FastUpdates.Add(revisionRow);

            return rtnVal;
        }





    }

    /// <summary>
    /// Handles the Obj_Farm_V4 payload shape: everything V3 copies plus yard land location, RM
    /// name, RM number and general notes. Fields introduced after V4 are not assigned.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Farm_V4_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            try
            {
                Obj_Farm_V4 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V4>(revision.ObjectData);


                Farm_Desktop localObject = new Farm_Desktop(revision.DBInfo, remoteObject.FarmID);
                localObject.FarmID = remoteObject.FarmID;
                double Acres = 0;
                if (Double.TryParse(remoteObject.Acres, out Acres)) { localObject.Acres = Acres; }
         
                localObject.FarmName = remoteObject.FarmName;
                localObject.Location = remoteObject.Location;                
                localObject.TimeZone = remoteObject.TimeZone;
                localObject.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
                localObject.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
                localObject.TestFarm = remoteObject.TestFarm;
                localObject.Country = remoteObject.Country;
                localObject.Province = remoteObject.Province;
                localObject.City = remoteObject.City;
                localObject.ListInDirectory = remoteObject.ListInDirectory;
                localObject.UTMZone = remoteObject.UTMZone;


                // These four fields are new in V4. A V3 revision never assigns them, so after a V3
                // save they keep the value the object already held.
                localObject.YardLandLocation = remoteObject.YardLandLocation;
                localObject.RMName = remoteObject.RMName;
                localObject.RMNumber = remoteObject.RMNumber;
                localObject.GeneralNotes = remoteObject.GeneralNotes;

                localObject.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(remoteObject.FarmID, localObject);

                localObject.Save(databaseRevision);

                rtnVal.Success = true;

            }
            catch (Exception ex)
            {
                rtnVal.Success = false;
                // The message prefix names V4, which tells these failures apart from the messages
                // of the other farm factories.
                rtnVal.ErrorMessage = "Obj_Farm_V4_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return rtnVal;

        }

        /// <summary>
        /// Batch variant for V4 payloads. It builds the farm row and its revision row and appends
        /// them to FastUpdates without touching the database; exceptions from parsing propagate to
        /// the caller.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            Obj_Farm_V4 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V4>(revision.ObjectData);

            Farm_FastUpdate objectRow = new Farm_FastUpdate();
            objectRow.FarmID = remoteObject.FarmID;
            objectRow.FarmName = remoteObject.FarmName;
            objectRow.Location = remoteObject.Location;
            objectRow.TimeZone = remoteObject.TimeZone;
            objectRow.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
            objectRow.TestFarm = remoteObject.TestFarm;
            objectRow.Country = remoteObject.Country;
            objectRow.Province = remoteObject.Province;
            objectRow.City = remoteObject.City;
            objectRow.ListInDirectory = remoteObject.ListInDirectory;
            objectRow.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
            double Acres = 0;
            if (Double.TryParse(remoteObject.Acres, out Acres)) { objectRow.Acres = Acres; }
            
            objectRow.UTMZone = remoteObject.UTMZone;


            // These are the V4 additions, copied the same way as in the direct overload, so both
            // paths write the same field set.
            objectRow.YardLandLocation = remoteObject.YardLandLocation;
            objectRow.RMName = remoteObject.RMName;
            objectRow.RMNumber = remoteObject.RMNumber;
            objectRow.GeneralNotes = remoteObject.GeneralNotes;

            objectRow.Deleted = revision.Deleted;

            Revision_FastUpdate revisionRow = revision.ToDatabaseRevisionFast(remoteObject.FarmID, objectRow.TableName);

            // The object row goes first and the revision row second, as in every other factory
            // here.
            FastUpdates.Add(objectRow);
            FastUpdates.Add(revisionRow);

            return rtnVal;
        }





    }

    /// <summary>
    /// Handles the Obj_Farm_V5 payload shape, which adds PrimaryServiceProviderID to the V4 field
    /// set. Soil test and unit fields from later versions are not assigned.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Farm_V5_Factory
    {

        /// <summary>
        /// Uses the same direct flow as V3 and V4: parse, fill, derive the revision, save, and
        /// report failure through the result instead of throwing.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            try
            {
                Obj_Farm_V5 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V5>(revision.ObjectData);


                Farm_Desktop localObject = new Farm_Desktop(revision.DBInfo, remoteObject.FarmID);
                localObject.FarmID = remoteObject.FarmID;
                double Acres = 0;
                if (Double.TryParse(remoteObject.Acres, out Acres)) { localObject.Acres = Acres; }
         
                localObject.FarmName = remoteObject.FarmName;
                localObject.Location = remoteObject.Location;                
                localObject.TimeZone = remoteObject.TimeZone;
                localObject.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
                localObject.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
                localObject.TestFarm = remoteObject.TestFarm;
                localObject.Country = remoteObject.Country;
                localObject.Province = remoteObject.Province;
                localObject.City = remoteObject.City;
                localObject.ListInDirectory = remoteObject.ListInDirectory;
                localObject.UTMZone = remoteObject.UTMZone;


                localObject.YardLandLocation = remoteObject.YardLandLocation;
                localObject.RMName = remoteObject.RMName;
                localObject.RMNumber = remoteObject.RMNumber;
                localObject.GeneralNotes = remoteObject.GeneralNotes;
                // This is the only field new in V5. Its value is copied as is, with no parsing or
                // check.
                localObject.PrimaryServiceProviderID = remoteObject.PrimaryServiceProviderID;

                localObject.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(remoteObject.FarmID, localObject);

                localObject.Save(databaseRevision);

                rtnVal.Success = true;

            }
            catch (Exception ex)
            {
                rtnVal.Success = false;
                rtnVal.ErrorMessage = "Obj_Farm_V5_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return rtnVal;

        }

        /// <summary>
        /// Batch variant for V5 payloads, with the same flow as the other versions. It appends an
        /// object row and a revision row and lets exceptions escape.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            Obj_Farm_V5 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V5>(revision.ObjectData);

            Farm_FastUpdate objectRow = new Farm_FastUpdate();
            objectRow.FarmID = remoteObject.FarmID;
            objectRow.FarmName = remoteObject.FarmName;
            objectRow.Location = remoteObject.Location;
            objectRow.TimeZone = remoteObject.TimeZone;
            objectRow.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
            objectRow.TestFarm = remoteObject.TestFarm;
            objectRow.Country = remoteObject.Country;
            objectRow.Province = remoteObject.Province;
            objectRow.City = remoteObject.City;
            objectRow.ListInDirectory = remoteObject.ListInDirectory;
            objectRow.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
            double Acres = 0;
            if (Double.TryParse(remoteObject.Acres, out Acres)) { objectRow.Acres = Acres; }
            
            objectRow.UTMZone = remoteObject.UTMZone;


            objectRow.YardLandLocation = remoteObject.YardLandLocation;
            objectRow.RMName = remoteObject.RMName;
            objectRow.RMNumber = remoteObject.RMNumber;
            objectRow.GeneralNotes = remoteObject.GeneralNotes;
            // This stays in step with the direct V5 overload, so both paths carry the service
            // provider ID.
            objectRow.PrimaryServiceProviderID = remoteObject.PrimaryServiceProviderID;

            objectRow.Deleted = revision.Deleted;

            Revision_FastUpdate revisionRow = revision.ToDatabaseRevisionFast(remoteObject.FarmID, objectRow.TableName);

            FastUpdates.Add(objectRow);
            FastUpdates.Add(revisionRow);

            return rtnVal;
        }





    }

    /// <summary>
    /// Handles the Obj_Farm_V6 payload shape, which adds SoilTestPrefix to the V5 field set.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Farm_V6_Factory
    {

        /// <summary>
        /// Direct apply for V6 payloads, with the same steps as the earlier versions and
        /// SoilTestPrefix added.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            try
            {
                Obj_Farm_V6 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V6>(revision.ObjectData);


                Farm_Desktop localObject = new Farm_Desktop(revision.DBInfo, remoteObject.FarmID);
                localObject.FarmID = remoteObject.FarmID;
                double Acres = 0;
                if (Double.TryParse(remoteObject.Acres, out Acres)) { localObject.Acres = Acres; }
         
                localObject.FarmName = remoteObject.FarmName;
                localObject.Location = remoteObject.Location;                
                localObject.TimeZone = remoteObject.TimeZone;
                localObject.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
                localObject.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
                localObject.TestFarm = remoteObject.TestFarm;
                localObject.Country = remoteObject.Country;
                localObject.Province = remoteObject.Province;
                localObject.City = remoteObject.City;
                localObject.ListInDirectory = remoteObject.ListInDirectory;
                localObject.UTMZone = remoteObject.UTMZone;


                localObject.YardLandLocation = remoteObject.YardLandLocation;
                localObject.RMName = remoteObject.RMName;
                localObject.RMNumber = remoteObject.RMNumber;
                localObject.GeneralNotes = remoteObject.GeneralNotes;
                localObject.PrimaryServiceProviderID = remoteObject.PrimaryServiceProviderID;

                // SoilTestPrefix is new in V6. Sample depths, sample unit, polygrid defaults and
                // AcresUnit are not set until later versions, so a V6 revision leaves them
                // unchanged.
                localObject.SoilTestPrefix = remoteObject.SoilTestPrefix;

                localObject.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(remoteObject.FarmID, localObject);

                localObject.Save(databaseRevision);

                rtnVal.Success = true;

            }
            catch (Exception ex)
            {
                rtnVal.Success = false;
                rtnVal.ErrorMessage = "Obj_Farm_V6_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return rtnVal;

        }

        /// <summary>
        /// Batch variant for V6 payloads. Unlike the direct overload it does not catch, so a bad
        /// payload stops the method before either row is appended.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            Obj_Farm_V6 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V6>(revision.ObjectData);

            Farm_FastUpdate objectRow = new Farm_FastUpdate();
            objectRow.FarmID = remoteObject.FarmID;
            objectRow.FarmName = remoteObject.FarmName;
            objectRow.Location = remoteObject.Location;
            objectRow.TimeZone = remoteObject.TimeZone;
            objectRow.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
            objectRow.TestFarm = remoteObject.TestFarm;
            objectRow.Country = remoteObject.Country;
            objectRow.Province = remoteObject.Province;
            objectRow.City = remoteObject.City;
            objectRow.ListInDirectory = remoteObject.ListInDirectory;
            objectRow.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
            double Acres = 0;
            if (Double.TryParse(remoteObject.Acres, out Acres)) { objectRow.Acres = Acres; }
            
            objectRow.UTMZone = remoteObject.UTMZone;


            objectRow.YardLandLocation = remoteObject.YardLandLocation;
            objectRow.RMName = remoteObject.RMName;
            objectRow.RMNumber = remoteObject.RMNumber;
            objectRow.GeneralNotes = remoteObject.GeneralNotes;
            objectRow.PrimaryServiceProviderID = remoteObject.PrimaryServiceProviderID;

            // This is the V6 addition, matching the direct overload.
            objectRow.SoilTestPrefix = remoteObject.SoilTestPrefix;

            objectRow.Deleted = revision.Deleted;

            Revision_FastUpdate revisionRow = revision.ToDatabaseRevisionFast(remoteObject.FarmID, objectRow.TableName);

            FastUpdates.Add(objectRow);
            FastUpdates.Add(revisionRow);

            return rtnVal;
        }





    }

    /// <summary>
    /// Handles the Obj_Farm_V7 payload shape, which adds two sample depths and a sample unit to the
    /// V6 soil test settings.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Farm_V7_Factory
    {

        /// <summary>
        /// Direct apply for V7 payloads. A failure anywhere from parsing to Save yields Success
        /// false with a message that names V7.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            try
            {
                Obj_Farm_V7 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V7>(revision.ObjectData);


                Farm_Desktop localObject = new Farm_Desktop(revision.DBInfo, remoteObject.FarmID);
                localObject.FarmID = remoteObject.FarmID;
                double Acres = 0;
                if (Double.TryParse(remoteObject.Acres, out Acres)) { localObject.Acres = Acres; }
         
                localObject.FarmName = remoteObject.FarmName;
                localObject.Location = remoteObject.Location;                
                localObject.TimeZone = remoteObject.TimeZone;
                localObject.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
                localObject.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
                localObject.TestFarm = remoteObject.TestFarm;
                localObject.Country = remoteObject.Country;
                localObject.Province = remoteObject.Province;
                localObject.City = remoteObject.City;
                localObject.ListInDirectory = remoteObject.ListInDirectory;
                localObject.UTMZone = remoteObject.UTMZone;


                localObject.YardLandLocation = remoteObject.YardLandLocation;
                localObject.RMName = remoteObject.RMName;
                localObject.RMNumber = remoteObject.RMNumber;
                localObject.GeneralNotes = remoteObject.GeneralNotes;
                localObject.PrimaryServiceProviderID = remoteObject.PrimaryServiceProviderID;

                localObject.SoilTestPrefix = remoteObject.SoilTestPrefix;
                // Depth0, Depth1 and the sample unit are copied as three independent values, each
                // exactly as the payload sends it.
                localObject.SoilTestSampleDepth0 = remoteObject.SoilTestSampleDepth0;
                localObject.SoilTestSampleDepth1 = remoteObject.SoilTestSampleDepth1;
                localObject.SoilTestSampleUnit = remoteObject.SoilTestSampleUnit;


                localObject.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(remoteObject.FarmID, localObject);

                localObject.Save(databaseRevision);

                rtnVal.Success = true;

            }
            catch (Exception ex)
            {
                rtnVal.Success = false;
                rtnVal.ErrorMessage = "Obj_Farm_V7_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return rtnVal;

        }

        /// <summary>
        /// Batch variant for V7 payloads. It builds the same field set as the direct V7 overload
        /// into a Farm_FastUpdate and queues it with its revision row.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            Obj_Farm_V7 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V7>(revision.ObjectData);

            Farm_FastUpdate objectRow = new Farm_FastUpdate();
            objectRow.FarmID = remoteObject.FarmID;
            objectRow.FarmName = remoteObject.FarmName;
            objectRow.Location = remoteObject.Location;
            objectRow.TimeZone = remoteObject.TimeZone;
            objectRow.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
            objectRow.TestFarm = remoteObject.TestFarm;
            objectRow.Country = remoteObject.Country;
            objectRow.Province = remoteObject.Province;
            objectRow.City = remoteObject.City;
            objectRow.ListInDirectory = remoteObject.ListInDirectory;
            objectRow.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
            double Acres = 0;
            if (Double.TryParse(remoteObject.Acres, out Acres)) { objectRow.Acres = Acres; }
            
            objectRow.UTMZone = remoteObject.UTMZone;


            objectRow.YardLandLocation = remoteObject.YardLandLocation;
            objectRow.RMName = remoteObject.RMName;
            objectRow.RMNumber = remoteObject.RMNumber;
            objectRow.GeneralNotes = remoteObject.GeneralNotes;
            objectRow.PrimaryServiceProviderID = remoteObject.PrimaryServiceProviderID;

            objectRow.SoilTestPrefix = remoteObject.SoilTestPrefix;
            // These are the V7 soil test fields, mirrored from the direct overload.
            objectRow.SoilTestSampleDepth0 = remoteObject.SoilTestSampleDepth0;
            objectRow.SoilTestSampleDepth1 = remoteObject.SoilTestSampleDepth1;
            objectRow.SoilTestSampleUnit = remoteObject.SoilTestSampleUnit;

            objectRow.Deleted = revision.Deleted;

            Revision_FastUpdate revisionRow = revision.ToDatabaseRevisionFast(remoteObject.FarmID, objectRow.TableName);

            FastUpdates.Add(objectRow);
            FastUpdates.Add(revisionRow);

            return rtnVal;
        }





    }

    /// <summary>
    /// Handles the Obj_Farm_V8 payload shape, which adds AcresUnit to the V7 field set.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Farm_V8_Factory
    {

        /// <summary>
        /// Direct apply for V8 payloads, with the same order of steps as the other versions.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            try
            {
                Obj_Farm_V8 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V8>(revision.ObjectData);


                Farm_Desktop localObject = new Farm_Desktop(revision.DBInfo, remoteObject.FarmID);
                localObject.FarmID = remoteObject.FarmID;
                double Acres = 0;
                if (Double.TryParse(remoteObject.Acres, out Acres)) { localObject.Acres = Acres; }
         
                localObject.FarmName = remoteObject.FarmName;
                localObject.Location = remoteObject.Location;                
                localObject.TimeZone = remoteObject.TimeZone;
                localObject.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
                localObject.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
                localObject.TestFarm = remoteObject.TestFarm;
                localObject.Country = remoteObject.Country;
                localObject.Province = remoteObject.Province;
                localObject.City = remoteObject.City;
                localObject.ListInDirectory = remoteObject.ListInDirectory;
                localObject.UTMZone = remoteObject.UTMZone;


                localObject.YardLandLocation = remoteObject.YardLandLocation;
                localObject.RMName = remoteObject.RMName;
                localObject.RMNumber = remoteObject.RMNumber;
                localObject.GeneralNotes = remoteObject.GeneralNotes;
                localObject.PrimaryServiceProviderID = remoteObject.PrimaryServiceProviderID;

                localObject.SoilTestPrefix = remoteObject.SoilTestPrefix;
                localObject.SoilTestSampleDepth0 = remoteObject.SoilTestSampleDepth0;
                localObject.SoilTestSampleDepth1 = remoteObject.SoilTestSampleDepth1;
                localObject.SoilTestSampleUnit = remoteObject.SoilTestSampleUnit;
                // AcresUnit arrives separately from Acres. The numeric Acres is parsed above
                // without reference to it, so the two values are stored side by side.
                localObject.AcresUnit = remoteObject.AcresUnit;


                localObject.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(remoteObject.FarmID, localObject);

                localObject.Save(databaseRevision);

                rtnVal.Success = true;

            }
            catch (Exception ex)
            {
                rtnVal.Success = false;
                rtnVal.ErrorMessage = "Obj_Farm_V8_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return rtnVal;

        }

        /// <summary>
        /// Batch variant for V8 payloads. It appends the farm row and the revision row and leaves
        /// persistence to the caller.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            Obj_Farm_V8 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V8>(revision.ObjectData);

            Farm_FastUpdate objectRow = new Farm_FastUpdate();
            objectRow.FarmID = remoteObject.FarmID;
            objectRow.FarmName = remoteObject.FarmName;
            objectRow.Location = remoteObject.Location;
            objectRow.TimeZone = remoteObject.TimeZone;
            objectRow.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
            objectRow.TestFarm = remoteObject.TestFarm;
            objectRow.Country = remoteObject.Country;
            objectRow.Province = remoteObject.Province;
            objectRow.City = remoteObject.City;
            objectRow.ListInDirectory = remoteObject.ListInDirectory;
            objectRow.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
            double Acres = 0;
            if (Double.TryParse(remoteObject.Acres, out Acres)) { objectRow.Acres = Acres; }
            
            objectRow.UTMZone = remoteObject.UTMZone;


            objectRow.YardLandLocation = remoteObject.YardLandLocation;
            objectRow.RMName = remoteObject.RMName;
            objectRow.RMNumber = remoteObject.RMNumber;
            objectRow.GeneralNotes = remoteObject.GeneralNotes;
            objectRow.PrimaryServiceProviderID = remoteObject.PrimaryServiceProviderID;

            objectRow.SoilTestPrefix = remoteObject.SoilTestPrefix;
            objectRow.SoilTestSampleDepth0 = remoteObject.SoilTestSampleDepth0;
            objectRow.SoilTestSampleDepth1 = remoteObject.SoilTestSampleDepth1;
            objectRow.SoilTestSampleUnit = remoteObject.SoilTestSampleUnit;
            // This is the V8 addition, kept identical to the direct overload.
            objectRow.AcresUnit = remoteObject.AcresUnit;

            objectRow.Deleted = revision.Deleted;

            Revision_FastUpdate revisionRow = revision.ToDatabaseRevisionFast(remoteObject.FarmID, objectRow.TableName);

            FastUpdates.Add(objectRow);
            FastUpdates.Add(revisionRow);

            return rtnVal;
        }





    }

    /// <summary>
    /// Handles the Obj_Farm_V9 payload shape, the widest here: the V8 field set plus two polygrid
    /// soil test defaults.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Farm_V9_Factory
    {

        /// <summary>
        /// Direct apply for V9 payloads. As in the other versions, the revision is derived only
        /// after all fields, including Deleted, are set.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            try
            {
                Obj_Farm_V9 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V9>(revision.ObjectData);


                Farm_Desktop localObject = new Farm_Desktop(revision.DBInfo, remoteObject.FarmID);
                localObject.FarmID = remoteObject.FarmID;
                double Acres = 0;
                if (Double.TryParse(remoteObject.Acres, out Acres)) { localObject.Acres = Acres; }
         
                localObject.FarmName = remoteObject.FarmName;
                localObject.Location = remoteObject.Location;                
                localObject.TimeZone = remoteObject.TimeZone;
                localObject.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
                localObject.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
                localObject.TestFarm = remoteObject.TestFarm;
                localObject.Country = remoteObject.Country;
                localObject.Province = remoteObject.Province;
                localObject.City = remoteObject.City;
                localObject.ListInDirectory = remoteObject.ListInDirectory;
                localObject.UTMZone = remoteObject.UTMZone;


                localObject.YardLandLocation = remoteObject.YardLandLocation;
                localObject.RMName = remoteObject.RMName;
                localObject.RMNumber = remoteObject.RMNumber;
                localObject.GeneralNotes = remoteObject.GeneralNotes;
                localObject.PrimaryServiceProviderID = remoteObject.PrimaryServiceProviderID;

                localObject.SoilTestPrefix = remoteObject.SoilTestPrefix;
                localObject.SoilTestSampleDepth0 = remoteObject.SoilTestSampleDepth0;
                localObject.SoilTestSampleDepth1 = remoteObject.SoilTestSampleDepth1;
                localObject.SoilTestSampleUnit = remoteObject.SoilTestSampleUnit;
                // The two polygrid defaults are new in V9 and are copied as received; no earlier
                // factory here assigns them.
                localObject.PolygridSoilTestAreaPerSampleDefault = remoteObject.PolygridSoilTestAreaPerSampleDefault;
                localObject.PolygridSoilTestSampleLocationSelectionStrategyDefault = remoteObject.PolygridSoilTestSampleLocationSelectionStrategyDefault;
                localObject.AcresUnit = remoteObject.AcresUnit;


                localObject.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(remoteObject.FarmID, localObject);

                // Save receives the revision built from this fully populated object. Errors raised
                // here land in the catch below.
                localObject.Save(databaseRevision);

                rtnVal.Success = true;

            }
            catch (Exception ex)
            {
                rtnVal.Success = false;
                rtnVal.ErrorMessage = "Obj_Farm_V9_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return rtnVal;

        }

        /// <summary>
        /// Batch variant for V9 payloads, with the same exception and ordering behaviour as the
        /// other batch overloads.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult rtnVal = new ProcessRevisionResult();

            Obj_Farm_V9 remoteObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Farm_V9>(revision.ObjectData);

            Farm_FastUpdate objectRow = new Farm_FastUpdate();
            objectRow.FarmID = remoteObject.FarmID;
            objectRow.FarmName = remoteObject.FarmName;
            objectRow.Location = remoteObject.Location;
            objectRow.TimeZone = remoteObject.TimeZone;
            objectRow.FileSyncDirectoryName = remoteObject.FileSyncDirectoryName;
            objectRow.TestFarm = remoteObject.TestFarm;
            objectRow.Country = remoteObject.Country;
            objectRow.Province = remoteObject.Province;
            objectRow.City = remoteObject.City;
            objectRow.ListInDirectory = remoteObject.ListInDirectory;
            objectRow.OwnedByCompanyID = remoteObject.OwnedByCompanyID;
            double Acres = 0;
            if (Double.TryParse(remoteObject.Acres, out Acres)) { objectRow.Acres = Acres; }
            
            objectRow.UTMZone = remoteObject.UTMZone;


            objectRow.YardLandLocation = remoteObject.YardLandLocation;
            objectRow.RMName = remoteObject.RMName;
            objectRow.RMNumber = remoteObject.RMNumber;
            objectRow.GeneralNotes = remoteObject.GeneralNotes;
            objectRow.PrimaryServiceProviderID = remoteObject.PrimaryServiceProviderID;

            objectRow.SoilTestPrefix = remoteObject.SoilTestPrefix;
            objectRow.SoilTestSampleDepth0 = remoteObject.SoilTestSampleDepth0;
            objectRow.SoilTestSampleDepth1 = remoteObject.SoilTestSampleDepth1;
            objectRow.SoilTestSampleUnit = remoteObject.SoilTestSampleUnit;
            // These are the V9 polygrid defaults, matching the direct overload.
            objectRow.PolygridSoilTestAreaPerSampleDefault = remoteObject.PolygridSoilTestAreaPerSampleDefault;
            objectRow.PolygridSoilTestSampleLocationSelectionStrategyDefault = remoteObject.PolygridSoilTestSampleLocationSelectionStrategyDefault;
            objectRow.AcresUnit = remoteObject.AcresUnit;

            objectRow.Deleted = revision.Deleted;

            Revision_FastUpdate revisionRow = revision.ToDatabaseRevisionFast(remoteObject.FarmID, objectRow.TableName);

            // The rows are appended as a pair, object row before revision row.
            FastUpdates.Add(objectRow);
            FastUpdates.Add(revisionRow);

            return rtnVal;
        }





    }

}
