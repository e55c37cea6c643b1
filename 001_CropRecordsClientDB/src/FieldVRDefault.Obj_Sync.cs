/*
 * Builds the outgoing version 2 payload for a field's variable-rate defaults. It loads the row
 * named in the revision and copies it into an Obj_FieldVRDefault_V2.
 */
using System;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldvrdefaults")]
    public class FieldVRDefault_Sync : IObj_Sync
    {
        public FieldVRDefault_Sync()
        {
            ObjectName = "fieldvrdefault";
            ObjectNamePlural = "fieldvrdefaults";
            LatestVersion = 2;
        }

        protected override object? GetSyncObject(Revision revision)
        {
            FieldVRDefault fieldvrdefault = new FieldVRDefault(revision.DBInfo, revision.RowID);
            // Load clears FieldID to Guid.Empty when no row is found, so FieldID is reset from the
            // revision and the payload still names the field.
            fieldvrdefault.FieldID = revision.RowID;
            return ToSyncObject(fieldvrdefault, revision);
        }

        public object? ToSyncObject(FieldVRDefault fieldvrdefault, Revision revision)
        {
            object? dto = null;
            try
            {
                Obj_FieldVRDefault_V2 fieldVRDefaultDto = new Obj_FieldVRDefault_V2();
                fieldVRDefaultDto.FieldID = fieldvrdefault.FieldID;

                // Prescription, map and abbreviation data go out only when neither the row nor the
                // revision is deleted; otherwise only FieldID is sent.
                if (!fieldvrdefault.Deleted && !revision.Deleted)
                {
                    fieldVRDefaultDto.PrescriptionJson = fieldvrdefault.PrescriptionJson;
                    fieldVRDefaultDto.PrescriptionFormat = fieldvrdefault.PrescriptionFormat;
                    fieldVRDefaultDto.MapFileReferenceID = fieldvrdefault.MapFileReferenceID;
                    fieldVRDefaultDto.FieldAbbrev = fieldvrdefault.FieldAbbrev;
                }
                dto = fieldVRDefaultDto;
            }
            catch (Exception)
            {
            }
            // Any exception leaves dto null, so null is returned and nothing is logged.
            return dto;            
        }
    }
}
