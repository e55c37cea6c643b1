/*
 * Parses one received sync JSON document, with "Version" and "VersionedObject" parts, into a
 * Revision_v1 tied to the given DBInfo. Any failure during parsing is caught and marks the result
 * Invalid instead of throwing.
 */
using CropRecordsPCL;
using Newtonsoft.Json.Linq;
using System;

namespace CropRecordsClientDB
{
    static class RevisionFactory
    {
        internal static Revision_v1 GetRevision(DBInfo dbinfo, string JSONData)
        {
            Revision_v1 revision = new Revision_v1();

            revision.DBInfo = dbinfo;

            try 
            { 

                JObject jObject = JObject.Parse(JSONData);


                JToken verSection = jObject["Version"];  //this is the version info
                JToken dataSection = jObject["VersionedObject"]; // this is the actual object data

                // Without a Version part the revision keeps its defaults and Invalid stays false.
                if (verSection != null)
                {
                    // Access the header portion
                    string sObjectType = verSection["ObjectType"].ToString();

                    int intVersion = (int)verSection["ObjectVersion"];

                    Guid UserID = new Guid(verSection["UserID"].ToString());
                    Guid SenderDeviceID =  new Guid(verSection["ClientDeviceID"].ToString());

                    long DateChangedDINT = 0;
                    // Unparsable text gives 0 instead of an error. A missing key still throws,
                    // because ToString is called on null.
                    long.TryParse(verSection["DateChanged"].ToString(),out DateChangedDINT);

                    long PreviousDateChangedDINT = 0;
                    long.TryParse(verSection["PreviousDateChanged"].ToString(), out PreviousDateChangedDINT);

                    bool Deleted = (bool)verSection["Deleted"];

                    // The stored change time is the moment of receipt in UTC ticks.
                    // PreviousDateChangedDINT keeps the value the sender supplied.
                    revision.DateChangedDINT = DateTime.UtcNow.Ticks; //Set To Current Time
                    revision.PreviousDateChangedDINT = PreviousDateChangedDINT;
                    revision.ObjectType = sObjectType;
                    revision.ObjectVersion = intVersion;
                    revision.ClientDeviceID =  SenderDeviceID; //this is the DEVICE the revision was created on
                    revision.UserID = UserID;
                    revision.Deleted = Deleted;
                    // If VersionedObject is missing, this throws after the fields above are set,
                    // so an Invalid revision can still carry them.
                    revision.ObjectData = dataSection.ToString();
                }
            }
            catch
            {
                revision.Invalid = true;
            }
            return revision;
        }
    }
}
