/*
 * Turns a received user-data revision into rows for the local SQLite database, choosing the
 * payload layout by the revision's ObjectVersion. The dispatcher class gets one per-version
 * factory through its constructor and forwards ProcessRevision to the one that matches. Each
 * per-version factory deserializes the revision's JSON into its own Obj_UserData_Vn type and has
 * two paths. One path builds a UserData and saves it with a Revision right away. The other builds
 * a UserData_FastUpdate and a Revision_FastUpdate and appends both to a caller-owned list for a
 * later write. Each version copies the fields of the version before it plus new ones, and
 * exceptions inside either path come back as a ProcessRevisionResult with Success false.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The attribute carries the sync object name "userdata"; the class implements IObj_Factory by
    /// handing each revision to one of the six per-version factories below.
    /// </summary>
    [Attribute_SyncObjectName_Received("userdata")]
    [SRDISingleton]
    class Obj_UserData_Factory : IObj_Factory
    {
        
            /// <summary>
            /// One factory per payload version; all six are assigned once in the constructor and
            /// only read afterwards.
            /// </summary>
            Obj_UserData_V1_Factory _obj_userdata_v1_factory;
            Obj_UserData_V2_Factory _obj_userdata_v2_factory;
            Obj_UserData_V3_Factory _obj_userdata_v3_factory;
            Obj_UserData_V4_Factory _obj_userdata_v4_factory;
            Obj_UserData_V5_Factory _obj_userdata_v5_factory;
            Obj_UserData_V6_Factory _obj_userdata_v6_factory;
        

        /// <summary>
        /// Takes every per-version factory as a parameter, so whatever builds this class must also
        /// be able to build all six version factories.
        /// </summary>
        public Obj_UserData_Factory(Obj_UserData_V1_Factory obj_UserData_V1_Factory,Obj_UserData_V2_Factory obj_UserData_V2_Factory,Obj_UserData_V3_Factory obj_UserData_V3_Factory,Obj_UserData_V4_Factory obj_UserData_V4_Factory,Obj_UserData_V5_Factory obj_UserData_V5_Factory,Obj_UserData_V6_Factory obj_UserData_V6_Factory)
        {
            _obj_userdata_v1_factory = obj_UserData_V1_Factory;
            _obj_userdata_v2_factory = obj_UserData_V2_Factory;
            _obj_userdata_v3_factory = obj_UserData_V3_Factory;
            _obj_userdata_v4_factory = obj_UserData_V4_Factory;
            _obj_userdata_v5_factory = obj_UserData_V5_Factory;
            _obj_userdata_v6_factory = obj_UserData_V6_Factory;
        }

        /// <summary>
        /// Chooses the factory by exact match on ObjectVersion 1 through 5; any other value, for
        /// example 6, 7, 0 or a negative number, falls through to the V6 factory. The list is
        /// passed on as is, so each call appends to whatever the caller already collected, and the
        /// version factory's result is returned unchanged.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if(revision.ObjectVersion == 1)
                return _obj_userdata_v1_factory.ProcessRevision(revision,clientDeviceUser, ref FastUpdates);
            else if(revision.ObjectVersion == 2)
                return _obj_userdata_v2_factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if(revision.ObjectVersion == 3)
                return _obj_userdata_v3_factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 4)
                return _obj_userdata_v4_factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 5)
                return _obj_userdata_v5_factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            // Fallback branch: a version not matched above is parsed with the V6 type, so a
            // payload in any other layout is read with V6 property names.
            return _obj_userdata_v6_factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    /// <summary>
    /// Handles version 1 payloads, which carry only the user ID and the administrator flag.
    /// </summary>
    [SRDISingleton]
    class Obj_UserData_V1_Factory
    {
        /// <summary>
        /// Direct path: builds a UserData for the payload's user, copies the V1 fields and the
        /// deletion flag, and saves it with a database Revision made from the incoming one. Any
        /// exception from parsing, converting or saving is caught and reported in the result
        /// instead of thrown.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            

            // Created before the try so the catch can fill it in; exactly one of the two branches
            // sets Success.
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                // If ObjectData is the JSON literal null, data is null and the next line throws,
                // which the catch turns into a failed result.
                Obj_UserData_V1 data = JsonConvert.DeserializeObject<Obj_UserData_V1>(revision.ObjectData);

                UserData userdata = new UserData(revision.DBInfo, data.UserID);
                userdata.UserID = data.UserID;
                userdata.Administrator = data.Administrator;
                // Deleted comes from the revision envelope, not from the JSON payload, so a delete
                // is signalled by the revision itself.
                userdata.Deleted = revision.Deleted;

                // Receives the already populated userdata; moving this above the field copies
                // would hand it an object without the payload values.
                Revision revisionnew = revision.ToDatabaseRevision(data.UserID, userdata);

                // Success is set only if Save returns without throwing.
                userdata.Save(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                // Interpolating ex calls its ToString, so the message carries the exception type,
                // message and stack trace, not just ex.Message.
                processrevisionresult.ErrorMessage = $"Obj_UserData_V1_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }

        /// <summary>
        /// Fast path, the one the dispatcher calls: nothing is written to the database here. The
        /// user row and its revision row are appended, in that order, to FastUpdates for a later
        /// batch write. Both Adds come after the last call that can fail on bad data, so a failure
        /// leaves the list as it was.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                Obj_UserData_V1 data = JsonConvert.DeserializeObject<Obj_UserData_V1>(revision.ObjectData);

                // Unlike the direct path, no DBInfo or user ID goes to the constructor; the row
                // carries only the values set below.
                UserData_FastUpdate userdata = new UserData_FastUpdate();
                userdata.Administrator = data.Administrator;
                userdata.UserID = data.UserID;
                userdata.Deleted = revision.Deleted;


                // Passing userdata.TableName ties the revision row to the table the user row
                // belongs to.
                Revision_FastUpdate revisionnew = revision.ToDatabaseRevisionFast(data.UserID, userdata.TableName);

                // The user row goes in before its revision row, and the two stay next to each
                // other in the list.
                FastUpdates.Add(userdata);
                FastUpdates.Add(revisionnew);

                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                // Same text as the direct path, so the message does not show which of the two
                // paths failed.
                processrevisionresult.ErrorMessage = $"Obj_UserData_V1_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }
    }

    /// <summary>
    /// Handles version 2 payloads, which add the three admin permission fields to the V1 set.
    /// </summary>
    [SRDISingleton]
    class Obj_UserData_V2_Factory
    {
        /// <summary>
        /// Direct path for V2: same steps as V1, with the permission fields also copied before the
        /// revision is built and the row saved.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                Obj_UserData_V2 data = JsonConvert.DeserializeObject<Obj_UserData_V2>(revision.ObjectData);

                UserData userdata = new UserData(revision.DBInfo, data.UserID);
                userdata.UserID = data.UserID;
                userdata.Administrator = data.Administrator;
                userdata.AdminCropPermissions = data.AdminCropPermissions;
                userdata.AdminWeedPermissions = data.AdminWeedPermissions;
                userdata.AdminHerbicidePermissions = data.AdminHerbicidePermissions;
                userdata.Deleted = revision.Deleted;

                Revision revisionnew = revision.ToDatabaseRevision(data.UserID, userdata);

                userdata.Save(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                processrevisionresult.ErrorMessage = $"Obj_UserData_V2_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }
        /// <summary>
        /// Fast path for V2: same shape as the V1 fast path, with the three permission fields set
        /// on the row before it is appended.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                Obj_UserData_V2 data = JsonConvert.DeserializeObject<Obj_UserData_V2>(revision.ObjectData);

                UserData_FastUpdate userdata = new UserData_FastUpdate();

                userdata.Administrator = data.Administrator;
                userdata.AdminCropPermissions = data.AdminCropPermissions;
                userdata.AdminWeedPermissions = data.AdminWeedPermissions;
                userdata.AdminHerbicidePermissions = data.AdminHerbicidePermissions;

                userdata.UserID = data.UserID;
                userdata.Deleted = revision.Deleted;


                // The revision row is built only after the row's fields are set, and both are
                // appended only after this call succeeds.
                Revision_FastUpdate revisionnew = revision.ToDatabaseRevisionFast(data.UserID, userdata.TableName);

                FastUpdates.Add(userdata);
                FastUpdates.Add(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                processrevisionresult.ErrorMessage = $"Obj_UserData_V2_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }
    }

    /// <summary>
    /// Handles version 3 payloads, which add SwatMapsGeneration to the V2 fields.
    /// </summary>
    [SRDISingleton]
    class Obj_UserData_V3_Factory
    {
        /// <summary>
        /// Direct path for V3: copies the V2 fields plus SwatMapsGeneration, then builds the
        /// revision from the filled-in row and saves both.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                Obj_UserData_V3 data = JsonConvert.DeserializeObject<Obj_UserData_V3>(revision.ObjectData);

                UserData userdata = new UserData(revision.DBInfo, data.UserID);
                userdata.UserID = data.UserID;
                userdata.Administrator = data.Administrator;
                userdata.AdminCropPermissions = data.AdminCropPermissions;
                userdata.AdminWeedPermissions = data.AdminWeedPermissions;
                userdata.AdminHerbicidePermissions = data.AdminHerbicidePermissions;
                userdata.SwatMapsGeneration = data.SwatMapsGeneration;
                userdata.Deleted = revision.Deleted;
                
                // Built after every field is copied, because it is given the finished userdata
                // object.
                Revision revisionnew = revision.ToDatabaseRevision(data.UserID, userdata);
                userdata.Save(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                processrevisionresult.ErrorMessage = $"Obj_UserData_V3_Factory.ProcessRevision Failed: {ex}";
            }
            return processrevisionresult;
        }

        /// <summary>
        /// Fast path for V3: appends the user row and then its revision row; on any exception the
        /// list is left untouched and the error names the V3 factory.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                Obj_UserData_V3 data = JsonConvert.DeserializeObject<Obj_UserData_V3>(revision.ObjectData);

                UserData_FastUpdate userdata = new UserData_FastUpdate();

                userdata.Administrator = data.Administrator;
                userdata.AdminCropPermissions = data.AdminCropPermissions;
                userdata.AdminWeedPermissions = data.AdminWeedPermissions;
                userdata.AdminHerbicidePermissions = data.AdminHerbicidePermissions;
                userdata.SwatMapsGeneration = data.SwatMapsGeneration;

                userdata.UserID = data.UserID;
                userdata.Deleted = revision.Deleted;


                Revision_FastUpdate revisionnew = revision.ToDatabaseRevisionFast(data.UserID, userdata.TableName);

                FastUpdates.Add(userdata);
                FastUpdates.Add(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                processrevisionresult.ErrorMessage = $"Obj_UserData_V3_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }
    }

    /// <summary>
    /// Handles version 4 payloads; both paths copy the V3 field set plus one more flag.
    /// </summary>
    [SRDISingleton]
    class Obj_UserData_V4_Factory
    {
        /// <summary>
        /// V4 adds QualeVex to the V3 fields.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
           
            
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                Obj_UserData_V4 data = JsonConvert.DeserializeObject<Obj_UserData_V4>(revision.ObjectData);

                UserData userdata = new UserData(revision.DBInfo, data.UserID);
                userdata.UserID = data.UserID;
                userdata.Administrator = data.Administrator;
                userdata.AdminCropPermissions = data.AdminCropPermissions;
                userdata.AdminWeedPermissions = data.AdminWeedPermissions;
                userdata.AdminHerbicidePermissions = data.AdminHerbicidePermissions;
                userdata.SwatMapsGeneration = data.SwatMapsGeneration;
                userdata.QualeVex = data.QualeVex;
                userdata.Deleted = revision.Deleted;

                Revision revisionnew = revision.ToDatabaseRevision(data.UserID, userdata);

                userdata.Save(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                processrevisionresult.ErrorMessage = $"Obj_UserData_V4_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }

        /// <summary>
        /// Fast path for V4: the same five payload fields as V3 plus QualeVex go onto the row
        /// before the pair is appended.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                Obj_UserData_V4 data = JsonConvert.DeserializeObject<Obj_UserData_V4>(revision.ObjectData);

                UserData_FastUpdate userdata = new UserData_FastUpdate();

                userdata.Administrator = data.Administrator;
                userdata.AdminCropPermissions = data.AdminCropPermissions;
                userdata.AdminWeedPermissions = data.AdminWeedPermissions;
                userdata.AdminHerbicidePermissions = data.AdminHerbicidePermissions;
                userdata.SwatMapsGeneration = data.SwatMapsGeneration;
                userdata.QualeVex = data.QualeVex;

                userdata.UserID = data.UserID;
                userdata.Deleted = revision.Deleted;


                Revision_FastUpdate revisionnew = revision.ToDatabaseRevisionFast(data.UserID, userdata.TableName);

                FastUpdates.Add(userdata);
                FastUpdates.Add(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                processrevisionresult.ErrorMessage = $"Obj_UserData_V4_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }
    }

    /// <summary>
    /// Handles version 5 payloads, which add SwatMapBuilder to the V4 fields.
    /// </summary>
    [SRDISingleton]
    class Obj_UserData_V5_Factory
    {
        /// <summary>
        /// Direct path for V5: builds and saves a UserData with the V4 fields plus SwatMapBuilder
        /// and the revision's deletion flag.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
    
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                Obj_UserData_V5 data = JsonConvert.DeserializeObject<Obj_UserData_V5>(revision.ObjectData);

                UserData userdata = new UserData(revision.DBInfo, data.UserID);
                userdata.UserID = data.UserID;
                userdata.Administrator = data.Administrator;
                userdata.AdminCropPermissions = data.AdminCropPermissions;
                userdata.AdminWeedPermissions = data.AdminWeedPermissions;
                userdata.AdminHerbicidePermissions = data.AdminHerbicidePermissions;
                userdata.SwatMapsGeneration = data.SwatMapsGeneration;
                userdata.QualeVex = data.QualeVex;
                userdata.SwatMapBuilder = data.SwatMapBuilder;
                userdata.Deleted = revision.Deleted;

                Revision revisionnew = revision.ToDatabaseRevision(data.UserID, userdata);

                userdata.Save(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                processrevisionresult.ErrorMessage = $"Obj_UserData_V5_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }

        /// <summary>
        /// Fast path for V5: the user row and its revision row are appended together once
        /// deserializing and building the revision have both succeeded.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                Obj_UserData_V5 data = JsonConvert.DeserializeObject<Obj_UserData_V5>(revision.ObjectData);

                UserData_FastUpdate userdata = new UserData_FastUpdate();

                userdata.Administrator = data.Administrator;
                userdata.AdminCropPermissions = data.AdminCropPermissions;
                userdata.AdminWeedPermissions = data.AdminWeedPermissions;
                userdata.AdminHerbicidePermissions = data.AdminHerbicidePermissions;
                userdata.SwatMapsGeneration = data.SwatMapsGeneration;
                userdata.QualeVex = data.QualeVex;
                userdata.SwatMapBuilder = data.SwatMapBuilder;

                userdata.UserID = data.UserID;
                userdata.Deleted = revision.Deleted;

                Revision_FastUpdate revisionnew = revision.ToDatabaseRevisionFast(data.UserID, userdata.TableName);

                FastUpdates.Add(userdata);
                FastUpdates.Add(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                processrevisionresult.ErrorMessage = $"Obj_UserData_V5_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }
    }

    /// <summary>
    /// Copies nine payload fields plus the deletion flag, the most of the six factories.
    /// </summary>
    [SRDISingleton]
    class Obj_UserData_V6_Factory
    {
        /// <summary>
        /// V6 adds BeldavioEmployee to the V5 fields. This is also the type used for any version
        /// number the dispatcher does not match explicitly.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            

            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                // Deserialized as Obj_UserData_V6 whatever the revision's version number, so older
                // or newer layouts read through this type keep only the properties it defines.
                Obj_UserData_V6 data = JsonConvert.DeserializeObject<Obj_UserData_V6>(revision.ObjectData);

                UserData userdata = new UserData(revision.DBInfo, data.UserID);
                userdata.UserID = data.UserID;
                userdata.Administrator = data.Administrator;
                userdata.AdminCropPermissions = data.AdminCropPermissions;
                userdata.AdminWeedPermissions = data.AdminWeedPermissions;
                userdata.AdminHerbicidePermissions = data.AdminHerbicidePermissions;
                userdata.SwatMapsGeneration = data.SwatMapsGeneration;
                userdata.QualeVex = data.QualeVex;
                userdata.SwatMapBuilder = data.SwatMapBuilder;
                userdata.BeldavioEmployee = data.BeldavioEmployee;
                userdata.Deleted = revision.Deleted;



                Revision revisionnew = revision.ToDatabaseRevision(data.UserID, userdata);

                userdata.Save(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                processrevisionresult.ErrorMessage = $"Obj_UserData_V6_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }

        /// <summary>
        /// Fast path for V6, also the one reached for every unmatched version: the same nine
        /// payload fields as the direct path go onto the row before the pair is appended.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processrevisionresult = new ProcessRevisionResult();
            try
            {
                // With the default serializer settings, JSON properties the V6 type does not
                // define are ignored rather than causing an error.
                Obj_UserData_V6 data = JsonConvert.DeserializeObject<Obj_UserData_V6>(revision.ObjectData);

                UserData_FastUpdate userdata = new UserData_FastUpdate();

                userdata.Administrator = data.Administrator;
                userdata.AdminCropPermissions = data.AdminCropPermissions;
                userdata.AdminWeedPermissions = data.AdminWeedPermissions;
                userdata.AdminHerbicidePermissions = data.AdminHerbicidePermissions;
                userdata.SwatMapsGeneration = data.SwatMapsGeneration;
                userdata.QualeVex = data.QualeVex;
                userdata.SwatMapBuilder = data.SwatMapBuilder;
                userdata.BeldavioEmployee = data.BeldavioEmployee;

                userdata.UserID = data.UserID;
                userdata.Deleted = revision.Deleted;


                // Same ordering as the other versions: revision built from the row's table name,
                // then user row and revision row appended in that order.
                Revision_FastUpdate revisionnew = revision.ToDatabaseRevisionFast(data.UserID, userdata.TableName);

                FastUpdates.Add(userdata);
                FastUpdates.Add(revisionnew);
                processrevisionresult.Success = true;
            }
            catch (Exception ex)
            {
                processrevisionresult.Success = false;
                processrevisionresult.ErrorMessage = $"Obj_UserData_V6_Factory.ProcessRevision Failed: {ex}";
            }

            return processrevisionresult;
        }
    }
}
