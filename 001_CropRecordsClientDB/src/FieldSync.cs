/*
 * Converts field records to and from versioned JSON sync objects. Field_Sync builds the outgoing
 * object for a stored revision, and that object is always in the version 7 shape. Incoming
 * revisions go to Obj_Field_Factory, which picks one of seven per-version factories by the
 * revision's ObjectVersion. Each version factory deserializes the JSON into its own Obj_Field_Vn
 * type and copies the properties that version carries onto a row object. It then either saves the
 * row at once with a database revision, or appends the row and its revision to a shared
 * fast-update list. A failure inside a factory is returned as a ProcessRevisionResult with Success
 * false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Sync descriptor for outgoing field revisions. The names and the version set in the
    /// constructor must stay in step with the Obj_Field_V7 shape that ToSyncObject produces, and
    /// with the "field" name the incoming factory is registered under.
    /// </summary>
    [Attribute_SyncObjectName_Revision("fields")]
    public class Field_Sync : IObj_Sync
    {
        
        public Field_Sync()
        {
            ObjectName = "field";
            ObjectNamePlural = "fields";
            // Outgoing objects are always built as Obj_Field_V7, so this number has to change
            // together with the type used in ToSyncObject.
            LatestVersion = 7;
        }

        /// <summary>
        /// Rebuilds the outgoing object for one revision by constructing a Field from the
        /// revision's DBInfo and RowID. It then sets FieldID to RowID, so the outgoing ID is always
        /// the revision's row.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            Field field = new Field(revision.DBInfo, revision.RowID);
            field.FieldID = revision.RowID;

            // The result may be null, because ToSyncObject returns null when any copy step throws.
            return ToSyncObject(field, revision);
        }

        /// <summary>
        /// Maps a Field onto the version 7 wire object. If either the field or the revision is
        /// marked deleted, the object carries only FieldID. Any exception during the copy is
        /// swallowed, and the caller gets null instead of a partially filled object.
        /// </summary>
        public object ToSyncObject(Field field, Revision revision)
        {
            object obj = null;

            try
            {
                Obj_Field_V7 obj_Field = new Obj_Field_V7();
                obj_Field.FieldID = field.FieldID;

                // Either flag is enough to suppress the data. A live Field paired with a deleted
                // revision still goes out as an ID-only object.
                if ((field.Deleted == false) && (revision.Deleted == false))
                {
                    // Uses the invariant culture with at most two decimals, so 3.14159 becomes
                    // "3.14", 12.5 becomes "12.5" and 40 becomes "40". The version 7 factory
                    // parses this text back with the same invariant culture.
                    obj_Field.AcresGPS = field.AcresGPS.ToString("0.##", CultureInfo.InvariantCulture);
                    // Formatted with the current culture and the default format. Incoming
                    // factories read it with long.TryParse and leave the property alone when it
                    // doesn't parse.
                    obj_Field.AcresNominal = field.AcresNominal.ToString();
                    obj_Field.FieldName = field.FieldName;
                    obj_Field.LandLocation = field.LandLocation;
                    obj_Field.FileSyncDirectoryName = field.FileSyncDirectoryName;
                    obj_Field.VRWarnings = field.VRWarnings;
                    obj_Field.TestField = field.TestField;
                    obj_Field.LandForms = field.LandForms;
                    obj_Field.SoilSurveyPolygonID = field.SoilSurveyPolygonID;
                    obj_Field.AcresUnit = field.AcresUnit;
                    obj_Field.ShortFieldName = field.ShortFieldName;
                    // Latitude and Longitude exist only in version 7, so a receiver that reads
                    // this object as an older version drops them.
                    obj_Field.Latitude = field.Latitude;
                    obj_Field.Longitude = field.Longitude;
                }

                // Assigned only after every copy succeeded, so an exception above leaves obj null.
                obj = obj_Field;
            }
            catch { }

            return obj;
        }

    }


    /// <summary>
    /// Receives incoming revisions for the object named "field" and routes each one to the factory
    /// for its ObjectVersion. The seven version factories are supplied through the constructor and
    /// kept for the lifetime of this instance.
    /// </summary>
    [Attribute_SyncObjectName_Received("field")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Field_Factory : IObj_Factory
    {
        /// <summary>
        /// One factory per wire version. Each reads only the properties its Obj_Field_Vn type
        /// carries.
        /// </summary>
        private readonly Obj_Field_V1_Factory _obj_Field_V1_Factory;
        private readonly Obj_Field_V2_Factory _obj_Field_V2_Factory;
        private readonly Obj_Field_V3_Factory _obj_Field_V3_Factory;
        private readonly Obj_Field_V4_Factory _obj_Field_V4_Factory;
        private readonly Obj_Field_V5_Factory _obj_Field_V5_Factory;
        private readonly Obj_Field_V6_Factory _obj_Field_V6_Factory;
        private readonly Obj_Field_V7_Factory _obj_Field_V7_Factory;


        public Obj_Field_Factory(Obj_Field_V1_Factory obj_Field_V1_Factory, Obj_Field_V2_Factory obj_Field_V2_Factory, Obj_Field_V3_Factory obj_Field_V3_Factory, Obj_Field_V4_Factory obj_Field_V4_Factory, Obj_Field_V5_Factory obj_Field_V5_Factory, Obj_Field_V6_Factory obj_Field_V6_Factory, Obj_Field_V7_Factory obj_Field_V7_Factory)
        {
            _obj_Field_V1_Factory = obj_Field_V1_Factory;
            _obj_Field_V2_Factory = obj_Field_V2_Factory;
            _obj_Field_V3_Factory = obj_Field_V3_Factory;
            _obj_Field_V4_Factory = obj_Field_V4_Factory;
            _obj_Field_V5_Factory = obj_Field_V5_Factory;
            _obj_Field_V6_Factory = obj_Field_V6_Factory;
            _obj_Field_V7_Factory = obj_Field_V7_Factory;
        }


        /// <summary>
        /// Always dispatches to the fast-update overload of the chosen factory, so rows are
        /// appended to FastUpdates instead of being saved here. The ProcessRevisionResult comes
        /// straight from that factory, and this method adds no error handling of its own.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            // Versions 1 to 6 are matched exactly. Any other value, including 0, negatives and
            // anything above 7, falls through to the version 7 factory.
            if (revision.ObjectVersion == 1)
            {
                return _obj_Field_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 2)
            {
                return _obj_Field_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 3)
            {
                return _obj_Field_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 4)
            {
                return _obj_Field_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 5)
            {
                return _obj_Field_V5_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 6)
            {
                return _obj_Field_V6_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                // Example: ObjectVersion 9 arrives here and is deserialized as Obj_Field_V7. JSON
                // members that V7 lacks are ignored by the reader, and V7 members absent from the
                // payload keep their default values.
                return _obj_Field_V7_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }

        }



    }


    /// <summary>
    /// Handles version 1 payloads, which carry only FieldID, AcresGPS, AcresNominal, FieldName and
    /// LandLocation.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Field_V1_Factory
    {

        /// <summary>
        /// Direct-save path. It builds a Field for the payload's FieldID, copies the version 1
        /// properties, derives a database revision bound to that Field and saves the Field with it.
        /// Properties outside version 1 are never assigned, so they keep whatever the Field
        /// constructor gave them.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                // Null or malformed ObjectData throws here or at the first property access below.
                // Control then reaches the catch, and nothing is saved.
                Obj_Field_V1 json = JsonConvert.DeserializeObject<Obj_Field_V1>(revision.ObjectData);

                // The row key comes from the JSON payload's FieldID, not from the revision's
                // RowID.
                Field field = new Field(revision.DBInfo, json.FieldID);
                field.FieldID = json.FieldID;
                // double.Parse uses the current culture. A null or non-numeric AcresGPS throws and
                // fails the whole revision.
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                // A bad AcresNominal is tolerated, unlike AcresGPS. For example, "160" sets 160,
                // while "160.5", an empty string or null leaves the property as the constructor
                // set it.
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                // Deleted comes from the revision, not the payload. The payload values are still
                // copied, but the row is flagged deleted.
                field.Deleted = revision.Deleted;

                // The database revision is derived from the incoming one and tied to this Field's
                // ID, and it must exist before Save is called.
                Revision databaseRevision = revision.ToDatabaseRevision(json.FieldID, field);

                // Exceptions from saving are caught below as well and reported as a failed
                // revision.
                field.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // ex.ToString() carries the exception type, message and stack trace. The
                // factory-name prefix shows which version failed.
                result.ErrorMessage = "Obj_Field_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// Fast-update path, the one Obj_Field_Factory calls. Instead of saving, it builds a
        /// Field_FastUpdate row and a Revision_FastUpdate keyed by the row's TableName. It appends
        /// both to the caller's list for the caller to apply.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V1 json = JsonConvert.DeserializeObject<Obj_Field_V1>(revision.ObjectData);

                // A fresh row object, so properties outside version 1 stay at their default values
                // rather than at any stored value.
                Field_FastUpdate field = new Field_FastUpdate();
                field.FieldID = json.FieldID;
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.Deleted = revision.Deleted;

                // The revision takes its table name from the row object, which ties it to the same
                // table the row belongs to.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(json.FieldID, field.TableName);

                // Both entries are added only after every parse has succeeded, so a failing
                // revision leaves the list unchanged. The row always goes in directly before its
                // revision.
                FastUpdates.Add(field);
                FastUpdates.Add(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }



    /// <summary>
    /// Version 2 adds FileSyncDirectoryName, VRWarnings and TestField to the version 1 set. Both
    /// overloads otherwise follow the version 1 steps and error handling exactly.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Field_V2_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V2 json = JsonConvert.DeserializeObject<Obj_Field_V2>(revision.ObjectData);

                Field field = new Field(revision.DBInfo, json.FieldID);
                field.FieldID = json.FieldID;
                // Same current-culture parse as version 1. A missing or non-numeric value fails
                // only this revision.
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                // The three version 2 properties are copied as they are, with no checks.
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(json.FieldID, field);

                field.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// Fast-update overload. As in version 1, the row and then its revision are appended only
        /// when every step before succeeds.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V2 json = JsonConvert.DeserializeObject<Obj_Field_V2>(revision.ObjectData);

                Field_FastUpdate field = new Field_FastUpdate();
                field.FieldID = json.FieldID;
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.Deleted = revision.Deleted;

                // Revision and row share the payload's FieldID, which keeps the pair consistent
                // when the caller applies them.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(json.FieldID, field.TableName);

                FastUpdates.Add(field);
                FastUpdates.Add(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }



    /// <summary>
    /// Version 3 adds LandForms to the version 2 properties. Parsing, saving and failure reporting
    /// match the earlier versions.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Field_V3_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V3 json = JsonConvert.DeserializeObject<Obj_Field_V3>(revision.ObjectData);

                Field field = new Field(revision.DBInfo, json.FieldID);
                field.FieldID = json.FieldID;
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                // LandForms is the only property version 3 adds, copied without conversion.
                field.LandForms = json.LandForms;
                field.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(json.FieldID, field);

                field.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V3_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// Fast-update overload for version 3. Properties newer than version 3 stay at the defaults
        /// of the new row object.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V3 json = JsonConvert.DeserializeObject<Obj_Field_V3>(revision.ObjectData);

                Field_FastUpdate field = new Field_FastUpdate();
                field.FieldID = json.FieldID;
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.LandForms = json.LandForms;
                field.Deleted = revision.Deleted;

                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(json.FieldID, field.TableName);

                FastUpdates.Add(field);
                FastUpdates.Add(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V3_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }



    /// <summary>
    /// Version 4 adds SoilSurveyPolygonID to the version 3 properties.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Field_V4_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V4 json = JsonConvert.DeserializeObject<Obj_Field_V4>(revision.ObjectData);

                Field field = new Field(revision.DBInfo, json.FieldID);
                field.FieldID = json.FieldID;
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.LandForms = json.LandForms;
                // Copied without validation. If the payload omits it, the Field receives the
                // default value of the deserialized property.
                field.SoilSurveyPolygonID = json.SoilSurveyPolygonID;
                field.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(json.FieldID, field);

                field.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V4_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V4 json = JsonConvert.DeserializeObject<Obj_Field_V4>(revision.ObjectData);

                Field_FastUpdate field = new Field_FastUpdate();
                field.FieldID = json.FieldID;
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.LandForms = json.LandForms;
                field.SoilSurveyPolygonID = json.SoilSurveyPolygonID;
                field.Deleted = revision.Deleted;

                // Built after all properties are copied. An exception anywhere above skips both
                // Add calls below.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(json.FieldID, field.TableName);

                FastUpdates.Add(field);
                FastUpdates.Add(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V4_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }


    /// <summary>
    /// Version 5 adds AcresUnit to the version 4 properties.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Field_V5_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V5 json = JsonConvert.DeserializeObject<Obj_Field_V5>(revision.ObjectData);

                Field field = new Field(revision.DBInfo, json.FieldID);
                field.FieldID = json.FieldID;
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.LandForms = json.LandForms;
                field.SoilSurveyPolygonID = json.SoilSurveyPolygonID;
                // AcresUnit is copied as given. AcresGPS and AcresNominal are not converted by it
                // here.
                field.AcresUnit = json.AcresUnit;
                field.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(json.FieldID, field);

                field.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V5_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// Fast-update overload for version 5. It differs from version 4 only by the AcresUnit
        /// copy.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V5 json = JsonConvert.DeserializeObject<Obj_Field_V5>(revision.ObjectData);

                Field_FastUpdate field = new Field_FastUpdate();
                field.FieldID = json.FieldID;
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.LandForms = json.LandForms;
                field.SoilSurveyPolygonID = json.SoilSurveyPolygonID;
                field.AcresUnit = json.AcresUnit;
                field.Deleted = revision.Deleted;

                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(json.FieldID, field.TableName);

                FastUpdates.Add(field);
                FastUpdates.Add(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V5_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }


    /// <summary>
    /// Version 6 adds ShortFieldName to the version 5 properties.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Field_V6_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V6 json = JsonConvert.DeserializeObject<Obj_Field_V6>(revision.ObjectData);

                Field field = new Field(revision.DBInfo, json.FieldID);
                field.FieldID = json.FieldID;
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.LandForms = json.LandForms;
                field.SoilSurveyPolygonID = json.SoilSurveyPolygonID;
                field.AcresUnit = json.AcresUnit;
                // ShortFieldName is taken straight from the payload, so a null value there is
                // stored as null.
                field.ShortFieldName = json.ShortFieldName;
                field.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(json.FieldID, field);

                field.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V6_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// Fast-update overload for version 6, with the same list and failure rules as the other
        /// versions.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V6 json = JsonConvert.DeserializeObject<Obj_Field_V6>(revision.ObjectData);

                Field_FastUpdate field = new Field_FastUpdate();
                field.FieldID = json.FieldID;
                field.AcresGPS = double.Parse(json.AcresGPS);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.LandForms = json.LandForms;
                field.SoilSurveyPolygonID = json.SoilSurveyPolygonID;
                field.AcresUnit = json.AcresUnit;
                field.ShortFieldName = json.ShortFieldName;
                field.Deleted = revision.Deleted;

                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(json.FieldID, field.TableName);

                FastUpdates.Add(field);
                FastUpdates.Add(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V6_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }



    /// <summary>
    /// Version 7 is the shape Field_Sync sends. It adds Latitude and Longitude, and it is the only
    /// version that parses AcresGPS with the invariant culture.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Field_V7_Factory
    {

        /// <summary>
        /// Direct-save path for version 7. It copies every property the outgoing object carries, so
        /// a Field sent by ToSyncObject and received here round-trips completely.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V7 json = JsonConvert.DeserializeObject<Obj_Field_V7>(revision.ObjectData);

                Field field = new Field(revision.DBInfo, json.FieldID);
                field.FieldID = json.FieldID;
                // Invariant parsing reads the "0.##" text that ToSyncObject writes. For example,
                // "3.14" gives 3.14 whatever the device culture is.
                field.AcresGPS = double.Parse(json.AcresGPS, CultureInfo.InvariantCulture);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.LandForms = json.LandForms;
                field.SoilSurveyPolygonID = json.SoilSurveyPolygonID;
                field.AcresUnit = json.AcresUnit;
                field.ShortFieldName = json.ShortFieldName;
                // Latitude and Longitude are copied straight across, and no range check is made.
                field.Latitude = json.Latitude;
                field.Longitude = json.Longitude;
                field.Deleted = revision.Deleted;

                Revision databaseRevision = revision.ToDatabaseRevision(json.FieldID, field);

                field.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V7_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        /// <summary>
        /// Fast-update overload for version 7. Obj_Field_Factory also uses it as the fallback for
        /// every ObjectVersion outside 1 to 6.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_Field_V7 json = JsonConvert.DeserializeObject<Obj_Field_V7>(revision.ObjectData);

                Field_FastUpdate field = new Field_FastUpdate();
                field.FieldID = json.FieldID;
                // Same invariant parse as the direct path, so both overloads accept exactly the
                // same AcresGPS text.
                field.AcresGPS = double.Parse(json.AcresGPS, CultureInfo.InvariantCulture);
                long temp_val = 0;
                if (long.TryParse(json.AcresNominal, out temp_val))
                {
                    field.AcresNominal = temp_val;
                }
                field.FieldName = json.FieldName;
                field.LandLocation = json.LandLocation;
                field.FileSyncDirectoryName = json.FileSyncDirectoryName;
                field.VRWarnings = json.VRWarnings;
                field.TestField = json.TestField;
                field.LandForms = json.LandForms;
                field.SoilSurveyPolygonID = json.SoilSurveyPolygonID;
                field.AcresUnit = json.AcresUnit;
                field.ShortFieldName = json.ShortFieldName;
                field.Latitude = json.Latitude;
                field.Longitude = json.Longitude;
                field.Deleted = revision.Deleted;

                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(json.FieldID, field.TableName);

                // The row goes in first and its revision second, and only after all properties
                // above were read without error.
                FastUpdates.Add(field);
                FastUpdates.Add(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Field_V7_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }





}
