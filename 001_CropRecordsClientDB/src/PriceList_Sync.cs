/*
 * Turns a price list revision into a version 2 sync object by loading the price list through the
 * revision's row ID and copying its fields. Deleted lists carry only their ID.
 */
using System;

using Newtonsoft.Json.Linq;

using CropRecordsPCL.Sync;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("pricelists")]
    public class PriceList_Sync : IObj_Sync
    {
        public PriceList_Sync()
        {
            ObjectName = "pricelist";
            ObjectNamePlural = "pricelists";
            LatestVersion = 2;
        }

        /// <summary>
        /// If the ID has no row, Load leaves a cleared list holding that ID, so a sync object can
        /// still be built for a row that is gone.
        /// </summary>
        protected override Object? GetSyncObject(Revision revision)
        {
            var pricelist = new PriceList(revision.DBInfo,revision.RowID);
            pricelist.PriceListID = revision.RowID;
            return ToSyncObject(pricelist, revision);
        }

        /// <summary>
        /// Converts a PriceList to a sync object
        /// </summary>
        public Object? ToSyncObject(PriceList pricelist, Revision revision)
        {
            Object? so = null;
            
            // Any exception during the conversion is caught, and the method then returns null.
            try
            {
                
                var data1 = new Obj_PriceList_V2();
                data1.PriceListID = pricelist.PriceListID;
                // When either the list or the revision is deleted, only PriceListID is filled and
                // the other fields keep the V2 object's defaults.
                if (!pricelist.Deleted && !revision.Deleted)
                {
                    
                    data1.Active = pricelist.Active;
                    data1.OwnerID = pricelist.OwnerID;

                    data1.Description = pricelist.Description;
                    data1.OwnerType = pricelist.OwnerType;
                    data1.DefaultPriceList = pricelist.DefaultPriceList;
                    
                    data1.PriceListType = pricelist.PriceListType;
                }
                so = data1;

            }
            catch { }

            return so;
        }
    }
}
