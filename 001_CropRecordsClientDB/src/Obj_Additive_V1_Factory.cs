/*
 * Applies a received version 1 additive revision in one of two ways. The two-argument overload
 * builds an Additive with the revision's ID, copies the JSON fields onto it and saves it at once
 * with a database revision. The overload that takes FastUpdates copies the same fields onto an
 * Additive_FastUpdate and queues it, together with its revision record, for a later bulk write.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using NLog;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton()]
    class Obj_Additive_V1_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult Result = new ProcessRevisionResult();

                // Convert into a Crop Records C# Object
                Obj_Additive_V1 obj_Additive = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Additive_V1>(revision.ObjectData);

                // convert into object.
                Additive hhh = new Additive(revision.DBInfo, obj_Additive.AdditiveID);

                hhh.AdditiveID = obj_Additive.AdditiveID;
                hhh.HerbicideID = obj_Additive.HerbicideID;
                hhh.AdditiveHerbicideID = obj_Additive.AdditiveHerbicideID;
                hhh.Description = obj_Additive.Description;
                hhh.AutoAdd = obj_Additive.AutoAdd;

                Int64 result_long = 0;
                // AdditiveGroup arrives as text. If it does not parse, as with null or "", the
                // value already on the object is kept, while "3" becomes 3.
                if (long.TryParse(obj_Additive.AdditiveGroup, out result_long))
                    hhh.AdditiveGroup = result_long;

                // Deleted comes from the revision, not from the JSON payload.
                hhh.Deleted = revision.Deleted;

                // save to database

                Revision newrevision = revision.ToDatabaseRevision(obj_Additive.AdditiveID, hhh);

                hhh.Save(newrevision);



            // The result is returned as constructed; nothing here sets its members.
            return Result;
        }

        /// <summary>
        /// ObjectData must deserialize to an object; a JSON null gives a null obj_Additive, and the
        /// field copies then throw.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            // Convert into a Crop Records C# Object
            Obj_Additive_V1 obj_Additive = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Additive_V1>(revision.ObjectData);

            // convert into object.
            Additive_FastUpdate fu = new Additive_FastUpdate();

            fu.AdditiveID = obj_Additive.AdditiveID;
            fu.HerbicideID = obj_Additive.HerbicideID;
            fu.AdditiveHerbicideID = obj_Additive.AdditiveHerbicideID;
            fu.Description = obj_Additive.Description;
            fu.AutoAdd = obj_Additive.AutoAdd;

            Int64 result_long = 0;
            if (long.TryParse(obj_Additive.AdditiveGroup, out result_long))
                fu.AdditiveGroup = result_long;

            fu.Deleted = revision.Deleted;

            // save to database

            Revision_FastUpdate newrevision = revision.ToDatabaseRevisionFast(obj_Additive.AdditiveID, fu.TableName);


            // The row is added before its revision record, so the list holds them in that order.
            FastUpdates.Add(fu);
            FastUpdates.Add(newrevision);
            
            return Result;
        }

    }
}
