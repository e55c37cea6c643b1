/*
 * Routes an incoming company revision to the per-version handler that knows its JSON shape. It is
 * registered under the received object name "company". Its constructor takes one singleton handler
 * for each payload version from 1 through 10. ProcessRevision reads revision.ObjectVersion and
 * forwards the revision, the device user and the caller's fast-update list to that handler's
 * batching overload. The handler appends the company row and its revision row to that list instead
 * of saving them, so the caller receives the rows to write.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    [Attribute_SyncObjectName_Received("company")]
    internal class Obj_Company_Factory : IObj_Factory
    {
        /// <summary>
        /// Each property holds the handler for exactly one payload version. All are assigned only
        /// in the constructor and live as long as this singleton.
        /// </summary>
        Obj_Company_V1_Factory Obj_Company_V1_Factory { get; }
        Obj_Company_V2_Factory Obj_Company_V2_Factory { get; }
        Obj_Company_V3_Factory Obj_Company_V3_Factory { get; }
        Obj_Company_V4_Factory Obj_Company_V4_Factory { get; }
        Obj_Company_V5_Factory Obj_Company_V5_Factory { get; }
        Obj_Company_V6_Factory Obj_Company_V6_Factory { get; }
        Obj_Company_V7_Factory Obj_Company_V7_Factory { get; }
        Obj_Company_V8_Factory Obj_Company_V8_Factory { get; }
        Obj_Company_V9_Factory Obj_Company_V9_Factory { get; }
        Obj_Company_V10_Factory Obj_Company_V10_Factory { get; }
        /// <summary>
        /// All ten handlers arrive through the constructor. A new payload version needs a new
        /// parameter, property and branch here.
        /// </summary>
        public Obj_Company_Factory(Obj_Company_V1_Factory obj_Company_V1_Factory, Obj_Company_V2_Factory obj_Company_V2_Factory, Obj_Company_V3_Factory obj_Company_V3_Factory, Obj_Company_V4_Factory obj_Company_V4_Factory, Obj_Company_V5_Factory obj_Company_V5_Factory, Obj_Company_V6_Factory obj_Company_V6_Factory, Obj_Company_V7_Factory obj_Company_V7_Factory, Obj_Company_V8_Factory obj_Company_V8_Factory, Obj_Company_V9_Factory obj_Company_V9_Factory, Obj_Company_V10_Factory obj_Company_V10_Factory)
        {
            this.Obj_Company_V1_Factory = obj_Company_V1_Factory;
            this.Obj_Company_V2_Factory = obj_Company_V2_Factory;
            this.Obj_Company_V3_Factory = obj_Company_V3_Factory;
            this.Obj_Company_V4_Factory = obj_Company_V4_Factory;
            this.Obj_Company_V5_Factory = obj_Company_V5_Factory;
            this.Obj_Company_V6_Factory = obj_Company_V6_Factory;
            this.Obj_Company_V7_Factory = obj_Company_V7_Factory;
            this.Obj_Company_V8_Factory = obj_Company_V8_Factory;
            this.Obj_Company_V9_Factory = obj_Company_V9_Factory;
            this.Obj_Company_V10_Factory = obj_Company_V10_Factory;
        }

        /// <summary>
        /// Versions 1 through 9 are matched exactly. Any other value, including 0, negative numbers
        /// or anything above 10, falls through to the V10 handler. For example, ObjectVersion 7
        /// goes to Obj_Company_V7_Factory, while 11 is parsed as an Obj_Company_V10 payload, and by
        /// default Json.NET ignores properties that type does not know. The handler's
        /// ProcessRevisionResult is returned unchanged, and FastUpdates is passed by ref so rows
        /// land in the caller's list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_Company_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 2)
            {
                return Obj_Company_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 3)
            {
                return Obj_Company_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 4)
            {
                return Obj_Company_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 5)
            {
                return Obj_Company_V5_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 6)
            {
                return Obj_Company_V6_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 7)
            {
                return Obj_Company_V7_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 8)
            {
                return Obj_Company_V8_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 9)
            {
                return Obj_Company_V9_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                // The catch-all branch. A handler for a newer version must be given its own branch
                // before this else, or its payloads are read with the V10 shape.
                return Obj_Company_V10_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }

    }
}
