/*
 * Applies synced plant stand observation revisions to the client database. The dispatching factory
 * picks a handler by the revision's ObjectVersion: version 1 goes to the V1 factory, and every
 * other value goes to the V2 factory. Each versioned factory deserializes the revision's JSON
 * ObjectData into its own payload shape and copies the fields onto a row. One overload saves a
 * PlantStandObservation row directly. The other appends a fast-update row and its revision record
 * to a list the caller owns. The dispatcher calls only the list-based overloads, and every handler
 * reports failure through ProcessRevisionResult instead of throwing.
 */
#nullable enable

using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Entry point for received plant stand observation revisions. It holds no logic of its own
    /// beyond choosing which versioned handler reads the payload.
    /// </summary>
    [Attribute_SyncObjectName_Received("plantstandobservation")]
    [SRDISingleton]
    internal class Obj_PlantStandObservation_Factory : IObj_Factory
    {
        /// <summary>
        /// Set once by the constructor and read only by ProcessRevision when the revision version
        /// is 1.
        /// </summary>
        private Obj_PlantStandObservation_V1_Factory obj_PlantStandObservation_V1_Factory;
        /// <summary>
        /// Set once by the constructor and read by ProcessRevision for every version other than 1.
        /// </summary>
        private Obj_PlantStandObservation_V2_Factory obj_PlantStandObservation_V2_Factory;
        public Obj_PlantStandObservation_Factory(Obj_PlantStandObservation_V1_Factory obj_PlantStandObservation_V1_Factory, Obj_PlantStandObservation_V2_Factory obj_PlantStandObservation_V2_Factory)
        {
            this.obj_PlantStandObservation_V1_Factory = obj_PlantStandObservation_V1_Factory;
            this.obj_PlantStandObservation_V2_Factory = obj_PlantStandObservation_V2_Factory;
        }

        /// <summary>
        /// FastUpdates is passed through by reference and is only appended to by the chosen
        /// handler. A revision that fails before its Add calls leaves the list unchanged, and the
        /// failure reaches the caller only through the returned result.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only an exact 1 selects the V1 shape. A version of 2, 0 or any higher number is
            // deserialized as V2, so a new payload version would be read with the V2 fields unless
            // another branch is added here.
            if ( revision.ObjectVersion == 1 )
            {
                return obj_PlantStandObservation_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return obj_PlantStandObservation_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    [SRDISingleton]
    internal class Obj_PlantStandObservation_V1_Factory
    {
        /// <summary>
        /// Direct-save path. It builds a PlantStandObservation bound to the revision's DBInfo,
        /// copies every V1 payload field onto it, then saves it together with a database revision.
        /// Any exception, from parsing to saving, becomes Success false with the exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                // Malformed JSON, or a payload that deserializes to null, ends in an exception
                // here or on the next line. The catch below turns that exception into a failed
                // result.
                Obj_PlantStandObservation_V1 revisionData = JsonConvert.DeserializeObject<Obj_PlantStandObservation_V1>(revision.ObjectData);
                // The row is created with the revision's database info and the ID taken from the
                // payload, not from the revision envelope.
                PlantStandObservation plantStandObservation = new PlantStandObservation(revision.DBInfo, revisionData.PlantStandObservationID);

                // The ID is assigned again explicitly, so the row carries the payload ID even
                // where the constructor leaves the property unset.
                plantStandObservation.PlantStandObservationID= revisionData.PlantStandObservationID;
                plantStandObservation.CropPlantingID= revisionData.CropPlantingID;
                plantStandObservation.FieldID= revisionData.FieldID;
                plantStandObservation.PlantStandUnit = revisionData.PlantStandUnit;
                plantStandObservation.PlantStandZone1 = revisionData.PlantStandZone1;
                plantStandObservation.PlantStandZone2 = revisionData.PlantStandZone2;
                plantStandObservation.PlantStandZone3 = revisionData.PlantStandZone3;
                plantStandObservation.PlantStandZone4 = revisionData.PlantStandZone4;
                plantStandObservation.PlantStandZone5 = revisionData.PlantStandZone5;
                plantStandObservation.PlantStandAvg = revisionData.PlantStandAvg;

                plantStandObservation.FileReferenceIDZone1 = revisionData.FileReferenceIDZone1;
                plantStandObservation.FileReferenceIDZone2 = revisionData.FileReferenceIDZone2;
                plantStandObservation.FileReferenceIDZone3 = revisionData.FileReferenceIDZone3;
                plantStandObservation.FileReferenceIDZone4 = revisionData.FileReferenceIDZone4;
                plantStandObservation.FileReferenceIDZone5 = revisionData.FileReferenceIDZone5;
                plantStandObservation.Notes = revisionData.Notes;
                plantStandObservation.FileReferenceIDField = revisionData.FileReferenceIDField;
                plantStandObservation.FarmContactID= revisionData.FarmContactID;
                // Ticks are copied unchanged, so the sender and this row must agree on the tick
                // unit and epoch.
                plantStandObservation.ObservationDateTicks = revisionData.ObservationDateTicks;
               
                plantStandObservation.FieldWorkOrderID= revisionData.FieldWorkOrderID;
                plantStandObservation.FieldOperationID= revisionData.FieldOperationID;
                plantStandObservation.GPSLocationID = revisionData.GPSLocationID;

                plantStandObservation.Complete = revisionData.Complete;

                plantStandObservation.FileRefRotZone1 = revisionData.FileRefRotZone1;
                plantStandObservation.FileRefRotZone2 = revisionData.FileRefRotZone2;
                plantStandObservation.FileRefRotZone3 = revisionData.FileRefRotZone3;
                plantStandObservation.FileRefRotZone4 = revisionData.FileRefRotZone4;
                plantStandObservation.FileRefRotZone5 = revisionData.FileRefRotZone5;
                plantStandObservation.FileRefRotField = revisionData.FileRefRotField;

                // Deleted comes from the revision envelope, not the JSON payload. A delete
                // revision therefore still writes the last field values while it flags the row as
                // deleted.
                plantStandObservation.Deleted = revision.Deleted;
                // Built only after every field and Deleted are set, because it receives the
                // populated row. Moving this line earlier would pair the revision with an
                // incomplete row.
                Revision databaseRevision = revision.ToDatabaseRevision(revisionData.PlantStandObservationID, plantStandObservation);

                // Success is set only after Save returns. A save that throws leaves the result
                // marked failed by the catch below.
                plantStandObservation.Save(databaseRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // The prefix names the factory and method, and ex.ToString() appends the exception
                // type, message and stack trace.
                processRevisionResult.ErrorMessage = "Obj_PlantStandObservation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }

        /// <summary>
        /// Deferred path used by the dispatcher. It touches no database here. Instead it queues a
        /// fast-update row and a matching revision record for the caller to apply in bulk.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                Obj_PlantStandObservation_V1 revisionData = JsonConvert.DeserializeObject<Obj_PlantStandObservation_V1>(revision.ObjectData);
                // Unlike the direct path, this row is created without database info or an ID.
                // Every value it carries comes from the assignments below.
                PlantStandObservation_FastUpdate plantStandObservation = new PlantStandObservation_FastUpdate();

                plantStandObservation.PlantStandObservationID = revisionData.PlantStandObservationID;
                plantStandObservation.CropPlantingID = revisionData.CropPlantingID;
                plantStandObservation.FieldID = revisionData.FieldID;
                plantStandObservation.PlantStandUnit = revisionData.PlantStandUnit;
                plantStandObservation.PlantStandZone1 = revisionData.PlantStandZone1;
                plantStandObservation.PlantStandZone2 = revisionData.PlantStandZone2;
                plantStandObservation.PlantStandZone3 = revisionData.PlantStandZone3;
                plantStandObservation.PlantStandZone4 = revisionData.PlantStandZone4;
                plantStandObservation.PlantStandZone5 = revisionData.PlantStandZone5;
                plantStandObservation.PlantStandAvg = revisionData.PlantStandAvg;

                plantStandObservation.FileReferenceIDZone1 = revisionData.FileReferenceIDZone1;
                plantStandObservation.FileReferenceIDZone2 = revisionData.FileReferenceIDZone2;
                plantStandObservation.FileReferenceIDZone3 = revisionData.FileReferenceIDZone3;
                plantStandObservation.FileReferenceIDZone4 = revisionData.FileReferenceIDZone4;
                plantStandObservation.FileReferenceIDZone5 = revisionData.FileReferenceIDZone5;
                plantStandObservation.Notes = revisionData.Notes;
                plantStandObservation.FileReferenceIDField = revisionData.FileReferenceIDField;
                plantStandObservation.FarmContactID = revisionData.FarmContactID;
                plantStandObservation.ObservationDateTicks = revisionData.ObservationDateTicks;

                plantStandObservation.FieldWorkOrderID = revisionData.FieldWorkOrderID;
                plantStandObservation.FieldOperationID = revisionData.FieldOperationID;
                plantStandObservation.GPSLocationID = revisionData.GPSLocationID;

                plantStandObservation.Complete = revisionData.Complete;

                plantStandObservation.FileRefRotZone1 = revisionData.FileRefRotZone1;
                plantStandObservation.FileRefRotZone2 = revisionData.FileRefRotZone2;
                plantStandObservation.FileRefRotZone3 = revisionData.FileRefRotZone3;
                plantStandObservation.FileRefRotZone4 = revisionData.FileRefRotZone4;
                plantStandObservation.FileRefRotZone5 = revisionData.FileRefRotZone5;
                plantStandObservation.FileRefRotField = revisionData.FileRefRotField;

                plantStandObservation.Deleted = revision.Deleted;
                // The fast revision is linked by the observation ID and the row's TableName rather
                // than by the row object.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(revisionData.PlantStandObservationID, plantStandObservation.TableName);

                // The row is queued before its revision record. Both are added only after all
                // assignments succeed, so a bad payload queues neither.
                FastUpdates.Add(plantStandObservation);
                FastUpdates.Add(databaseRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // Uses the same message prefix as the direct-save overload, so the text does not
                // show which path failed.
                processRevisionResult.ErrorMessage = "Obj_PlantStandObservation_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }


    }

    /// <summary>
    /// Handles every non-1 version. It reads the V2 payload, which holds all V1 fields plus
    /// per-zone counts, row spacing and count length, and offers the same direct-save and queued
    /// paths as V1.
    /// </summary>
    [SRDISingleton]
    internal class Obj_PlantStandObservation_V2_Factory
    {
        /// <summary>
        /// Direct-save path for V2. It follows the same steps as the V1 version and also copies the
        /// V2-only fields onto the row before saving.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                // Parsing happens inside the try, so a payload in the wrong shape yields a failed
                // result instead of an exception at the caller.
                Obj_PlantStandObservation_V2 revisionData = JsonConvert.DeserializeObject<Obj_PlantStandObservation_V2>(revision.ObjectData);
                PlantStandObservation plantStandObservation = new PlantStandObservation(revision.DBInfo, revisionData.PlantStandObservationID);

                plantStandObservation.PlantStandObservationID = revisionData.PlantStandObservationID;
                plantStandObservation.CropPlantingID = revisionData.CropPlantingID;
                plantStandObservation.FieldID = revisionData.FieldID;
                plantStandObservation.PlantStandUnit = revisionData.PlantStandUnit;
                plantStandObservation.PlantStandZone1 = revisionData.PlantStandZone1;
                plantStandObservation.PlantStandZone2 = revisionData.PlantStandZone2;
                plantStandObservation.PlantStandZone3 = revisionData.PlantStandZone3;
                plantStandObservation.PlantStandZone4 = revisionData.PlantStandZone4;
                plantStandObservation.PlantStandZone5 = revisionData.PlantStandZone5;
                plantStandObservation.PlantStandAvg = revisionData.PlantStandAvg;

                plantStandObservation.FileReferenceIDZone1 = revisionData.FileReferenceIDZone1;
                plantStandObservation.FileReferenceIDZone2 = revisionData.FileReferenceIDZone2;
                plantStandObservation.FileReferenceIDZone3 = revisionData.FileReferenceIDZone3;
                plantStandObservation.FileReferenceIDZone4 = revisionData.FileReferenceIDZone4;
                plantStandObservation.FileReferenceIDZone5 = revisionData.FileReferenceIDZone5;
                plantStandObservation.Notes = revisionData.Notes;
                plantStandObservation.FileReferenceIDField = revisionData.FileReferenceIDField;
                plantStandObservation.FarmContactID = revisionData.FarmContactID;
                plantStandObservation.ObservationDateTicks = revisionData.ObservationDateTicks;

                plantStandObservation.FieldWorkOrderID = revisionData.FieldWorkOrderID;
                plantStandObservation.FieldOperationID = revisionData.FieldOperationID;
                plantStandObservation.GPSLocationID = revisionData.GPSLocationID;

                plantStandObservation.Complete = revisionData.Complete;

                plantStandObservation.FileRefRotZone1 = revisionData.FileRefRotZone1;
                plantStandObservation.FileRefRotZone2 = revisionData.FileRefRotZone2;
                plantStandObservation.FileRefRotZone3 = revisionData.FileRefRotZone3;
                plantStandObservation.FileRefRotZone4 = revisionData.FileRefRotZone4;
                plantStandObservation.FileRefRotZone5 = revisionData.FileRefRotZone5;
                plantStandObservation.FileRefRotField = revisionData.FileRefRotField;

                // These seven assignments are the only fields the V2 handler adds beyond V1. A V1
                // revision never sets them.
                plantStandObservation.PlantStandCountsZone1 = revisionData.PlantStandCountsZone1;
                plantStandObservation.PlantStandCountsZone2 = revisionData.PlantStandCountsZone2;
                plantStandObservation.PlantStandCountsZone3 = revisionData.PlantStandCountsZone3;
                plantStandObservation.PlantStandCountsZone4 = revisionData.PlantStandCountsZone4;
                plantStandObservation.PlantStandCountsZone5 = revisionData.PlantStandCountsZone5;
                plantStandObservation.RowSpacing = revisionData.RowSpacing;
                plantStandObservation.PlantStandCountLength = revisionData.PlantStandCountLength;

                // Deleted is again read from the envelope, so deletion does not depend on anything
                // in the V2 payload.
                plantStandObservation.Deleted = revision.Deleted;
                // Must follow all assignments, including the V2-only fields, since the revision is
                // built from the filled row.
                Revision databaseRevision = revision.ToDatabaseRevision(revisionData.PlantStandObservationID, plantStandObservation);

                // Success is set only once Save has completed without throwing.
                plantStandObservation.Save(databaseRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // The message names the V2 factory, which tells a version-2-or-later payload apart
                // from a version-1 failure.
                processRevisionResult.ErrorMessage = "Obj_PlantStandObservation_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return processRevisionResult;
        }

        /// <summary>
        /// The dispatcher calls this overload for every version except 1. It queues rows in the
        /// same way as the V1 fast path but includes the V2-only fields.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            try
            {
                // A V1-shaped payload that arrives here with a version other than 1 still parses
                // if its JSON is compatible. Fields it lacks keep their defaults.
                Obj_PlantStandObservation_V2 revisionData = JsonConvert.DeserializeObject<Obj_PlantStandObservation_V2>(revision.ObjectData);
                // Parameterless construction, as in the V1 fast path. The row holds only what is
                // copied below.
                PlantStandObservation_FastUpdate plantStandObservation = new PlantStandObservation_FastUpdate();

                plantStandObservation.PlantStandObservationID = revisionData.PlantStandObservationID;
                plantStandObservation.CropPlantingID = revisionData.CropPlantingID;
                plantStandObservation.FieldID = revisionData.FieldID;
                plantStandObservation.PlantStandUnit = revisionData.PlantStandUnit;
                plantStandObservation.PlantStandZone1 = revisionData.PlantStandZone1;
                plantStandObservation.PlantStandZone2 = revisionData.PlantStandZone2;
                plantStandObservation.PlantStandZone3 = revisionData.PlantStandZone3;
                plantStandObservation.PlantStandZone4 = revisionData.PlantStandZone4;
                plantStandObservation.PlantStandZone5 = revisionData.PlantStandZone5;
                plantStandObservation.PlantStandAvg = revisionData.PlantStandAvg;

                plantStandObservation.FileReferenceIDZone1 = revisionData.FileReferenceIDZone1;
                plantStandObservation.FileReferenceIDZone2 = revisionData.FileReferenceIDZone2;
                plantStandObservation.FileReferenceIDZone3 = revisionData.FileReferenceIDZone3;
                plantStandObservation.FileReferenceIDZone4 = revisionData.FileReferenceIDZone4;
                plantStandObservation.FileReferenceIDZone5 = revisionData.FileReferenceIDZone5;
                plantStandObservation.Notes = revisionData.Notes;
                plantStandObservation.FileReferenceIDField = revisionData.FileReferenceIDField;
                plantStandObservation.FarmContactID = revisionData.FarmContactID;
                plantStandObservation.ObservationDateTicks = revisionData.ObservationDateTicks;

                plantStandObservation.FieldWorkOrderID = revisionData.FieldWorkOrderID;
                plantStandObservation.FieldOperationID = revisionData.FieldOperationID;
                plantStandObservation.GPSLocationID = revisionData.GPSLocationID;

                plantStandObservation.Complete = revisionData.Complete;

                plantStandObservation.FileRefRotZone1 = revisionData.FileRefRotZone1;
                plantStandObservation.FileRefRotZone2 = revisionData.FileRefRotZone2;
                plantStandObservation.FileRefRotZone3 = revisionData.FileRefRotZone3;
                plantStandObservation.FileRefRotZone4 = revisionData.FileRefRotZone4;
                plantStandObservation.FileRefRotZone5 = revisionData.FileRefRotZone5;
                plantStandObservation.FileRefRotField = revisionData.FileRefRotField;

                // V2-only fields, which the fast-update row must carry for the queued write to
                // include them.
                plantStandObservation.PlantStandCountsZone1 = revisionData.PlantStandCountsZone1;
                plantStandObservation.PlantStandCountsZone2 = revisionData.PlantStandCountsZone2;
                plantStandObservation.PlantStandCountsZone3 = revisionData.PlantStandCountsZone3;
                plantStandObservation.PlantStandCountsZone4 = revisionData.PlantStandCountsZone4;
                plantStandObservation.PlantStandCountsZone5 = revisionData.PlantStandCountsZone5;
                plantStandObservation.RowSpacing = revisionData.RowSpacing;
                plantStandObservation.PlantStandCountLength = revisionData.PlantStandCountLength;

                plantStandObservation.Deleted = revision.Deleted;
                // Keyed by the payload's observation ID and the row's table name, matching the V1
                // fast path.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(revisionData.PlantStandObservationID, plantStandObservation.TableName);

                // The row goes in before its revision record. Neither is added if anything above
                // throws.
                FastUpdates.Add(plantStandObservation);
                FastUpdates.Add(databaseRevision);

                processRevisionResult.Success = true;
            }
            catch (Exception ex)
            {
                processRevisionResult.Success = false;
                // The exception text is kept whole. The caller sees only Success and this message,
                // because nothing is rethrown.
                processRevisionResult.ErrorMessage = "Obj_PlantStandObservation_V2_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            // Always returns a result object: Success true after both items are queued, or false
            // with the message on any exception.
            return processRevisionResult;
        }
    }
}
