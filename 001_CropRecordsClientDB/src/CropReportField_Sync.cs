/*
 * Turns a revision of a cropreportfields row into a version-1 sync object, registered under the
 * table name by the attribute. The row is loaded by the revision's RowID. When either the row or
 * the revision is deleted, only the ID is copied.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("cropreportfields")]
    public class CropReportField_Sync : IObj_Sync
    {
        public CropReportField_Sync()
        {
            ObjectName = "cropreportfield";
            ObjectNamePlural = "cropreportfields";

            LatestVersion = 1;
        }

        override protected Object GetSyncObject(Revision revision)
        {
            // Load clears the ID when no row matches, so it is set back from the revision. A row
            // missing from the table still yields an object that carries its ID.
            CropReportField cropreportfield = new CropReportField(revision.DBInfo, revision.RowID);
            cropreportfield.CropReportFieldID = revision.RowID;
            return ToSyncObject(cropreportfield, revision);
        }

        /// <summary>
        /// If the row or the revision is marked deleted, only CropReportFieldID is filled and the
        /// other members are left unset. Any exception is swallowed and the method returns null.
        /// </summary>
        public Object ToSyncObject(CropReportField cropreportfield,Revision revision)
        {
            Object returnvalue = null;
            try
            {
                Obj_CropReportField_V1 obj = new Obj_CropReportField_V1();
                obj.CropReportFieldID = cropreportfield.CropReportFieldID;
                if (cropreportfield.Deleted == false && revision.Deleted == false)
                {
                    obj.FieldID = cropreportfield.FieldID;
                    obj.CropReportID = cropreportfield.CropReportID;
                    obj.Notes = cropreportfield.Notes;
                    obj.RecroppingRestrictions = cropreportfield.RecroppingRestrictions;
                    obj.Annuals = cropreportfield.Annuals;
                    obj.WinterAnnualsPerennials = cropreportfield.WinterAnnualsPerennials;
                }
                returnvalue = obj;
            }
            catch
            {
            }
            return returnvalue;
        }
    }
}
