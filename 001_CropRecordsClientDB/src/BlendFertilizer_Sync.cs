/*
 * Converts a local blend fertilizer record into the version-1 sync object sent out for a revision.
 * GetSyncObject builds the record from the revision's DBInfo and RowID and hands it to
 * ToSyncObject. ToSyncObject always copies the ID, and copies the remaining fields only when
 * neither the record nor the revision is marked deleted. Any exception during the copy is caught,
 * and null is returned instead of a sync object.
 */
using System;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The plural name in this attribute matches ObjectNamePlural set below, and the singular
    /// ObjectName matches the name on Obj_BlendFertilizer_Factory's received attribute.
    /// </summary>
    [Attribute_SyncObjectName_Revision("blendfertilizers")]
    public class BlendFertilizer_Sync : IObj_Sync
    {
        public BlendFertilizer_Sync()
        {
            ObjectName = "blendfertilizer";
            ObjectNamePlural = "blendfertilizers";
            // Version 1 lines up with Obj_BlendFertilizer_V1, the only sync type ToSyncObject
            // fills.
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            var BlendFertilizer = new BlendFertilizer(revision.DBInfo, revision.RowID);
            // ToSyncObject reads the ID from the entity, so setting it here from RowID makes the
            // sync object carry the revision's row identifier.
            BlendFertilizer.BlendFertilizerID = revision.RowID;

            return ToSyncObject(BlendFertilizer, revision);
        }

        public object ToSyncObject(BlendFertilizer blendFertilizer, Revision revision)
        {
            object syncObj = null;
            try
            {
                var sobj = new CropRecordsPCL.Sync.Obj_BlendFertilizer_V1();

                sobj.BlendFertilizerID = blendFertilizer.BlendFertilizerID; // This must be copied to sync object inside ToSyncObject
                // If either flag is set, only BlendFertilizerID is filled in and every other field
                // keeps its Obj_BlendFertilizer_V1 default, so a deleted record travels as an ID
                // alone.
                if (!blendFertilizer.Deleted && !revision.Deleted)
                {
                    sobj.Description = blendFertilizer.Description;
                    sobj.FertilizerName = blendFertilizer.FertilizerName;
                    sobj.BlendID = blendFertilizer.BlendID;
                    sobj.GallonsUSPerTonne = blendFertilizer.GallonsUSPerTonne;
                    sobj.BlendPercent = blendFertilizer.BlendPercent;
                    sobj.N = blendFertilizer.N;
                    sobj.P = blendFertilizer.P;
                    sobj.K = blendFertilizer.K;
                    sobj.S = blendFertilizer.S;
                    sobj.Cu = blendFertilizer.Cu;
                    sobj.B = blendFertilizer.B;
                    sobj.Zn = blendFertilizer.Zn;
                    sobj.Mn = blendFertilizer.Mn;
                    sobj.Fe = blendFertilizer.Fe;
                    sobj.Mg = blendFertilizer.Mg;
                    sobj.Ca = blendFertilizer.Ca;
                    sobj.CCE = blendFertilizer.CCE;
                    sobj.OrganicCarbon = blendFertilizer.OrganicCarbon;
                    // Local names use an underscore (N_PercentAvailable) and sync names do not
                    // (NPercentAvailable); Obj_BlendFertilizer_V1_Factory maps them back the same
                    // way.
                    sobj.NPercentAvailable = blendFertilizer.N_PercentAvailable;
                    sobj.PPercentAvailable = blendFertilizer.P_PercentAvailable;
                    sobj.KPercentAvailable = blendFertilizer.K_PercentAvailable;
                    sobj.SPercentAvailable = blendFertilizer.S_PercentAvailable;
                    sobj.CuPercentAvailable = blendFertilizer.Cu_PercentAvailable;
                    sobj.BPercentAvailable = blendFertilizer.B_PercentAvailable;
                    sobj.ZnPercentAvailable = blendFertilizer.Zn_PercentAvailable;
                    sobj.MnPercentAvailable = blendFertilizer.Mn_PercentAvailable;
                    sobj.FePercentAvailable = blendFertilizer.Fe_PercentAvailable;
                    sobj.MgPercentAvailable = blendFertilizer.Mg_PercentAvailable;
                    sobj.CaPercentAvailable = blendFertilizer.Ca_PercentAvailable;
                    sobj.CCEPercentAvailable = blendFertilizer.CCE_PercentAvailable;
                    sobj.OrganicCarbonPercentAvailable = blendFertilizer.OrganicCarbon_PercentAvailable;

                    sobj.Obsolete = blendFertilizer.Obsolete;
                    sobj.Liquid = blendFertilizer.Liquid;
                    sobj.ColDescLine1 = blendFertilizer.ColDescLine1;
                    sobj.ColDescLine2 = blendFertilizer.ColDescLine2;
                    sobj.DefaultUnits = blendFertilizer.DefaultUnits;
                    sobj.VRShortName = blendFertilizer.VRShortName;
                    sobj.Packaging = blendFertilizer.Packaging;
                }

                // syncObj is assigned only after every copy succeeds. If any property access
                // throws, the catch below leaves syncObj null and null is returned.
                syncObj = sobj;
            }
            catch (Exception)
            {
            }
            return syncObj;
        }
    }
}
