using System;


/*
######################    IMPORTANT NOTE    ###########################
// #THESE ARE AUTOMATICALLY GENERATED CLASSES. IF YOU EDIT THEM, YOUR EDITS WILL BE OVERWRITTEN THE NEXT TIME CLASS GENERATOR RUNS.
*/
namespace CropRecordsClientDB
{
    /// <summary>
    /// The attribute value, ObjectNamePlural and the table name must all match for revisions to be
    /// routed to this class.
    /// </summary>
    [Attribute_SyncObjectName_Revision("cropstages")]//IMPORTANT-SyncObject Attribute
    public class CropStage_Sync : IObj_Sync
    {
        public CropStage_Sync() : base()
        {
            ObjectName = "cropstage";//IMPORTANT-Singular (always?)
            ObjectNamePlural = "cropstages";//IMPORTANT-Plural Name. Same as Attribute_SyncObjectName_Revision. Same as SQLite Table name (going to assume that forever..)
            LatestVersion = 1;//IMPORTANT-Version Number OF THIS OBJECT. Update this every time you change this particular row. I am starting it out at 1.
        }
        protected override Object GetSyncObject(Revision revision)
        {
             CropStage crw = new CropStage(revision.DBInfo, revision.RowID);//IMPORTANT-Make sure to put the correct row object name here (singular) (2 other places to ALSO say this item name).
            // This sets the ID explicitly because loading a deleted or missing row clears the ID
            // to empty.
            crw.CropStageID = revision.RowID;//IMPORTANT - need to add this line here for the deleted objects.
            return ToSyncObject(crw, revision);
        }


        /// <summary>
        /// This builds the sync payload for a stage. A deleted stage sends only its ID. Any
        /// exception yields null.
        /// </summary>
        public Object ToSyncObject(CropStage cropstage, Revision revision)//IMPORTANT make object name correct (2 other areas to update object name)
        {
            Object syncObj = null;
            try
            {
                //NOTE: Deleted versions are like first versions...
                //getting all properties so we can sync them to other databases or devices.
                CropRecordsPCL.Sync.Obj_CropStage_V1 syncObject = new CropRecordsPCL.Sync.Obj_CropStage_V1();
                syncObject.CropStageID = cropstage.CropStageID;
                if ((cropstage.Deleted == false) &&(revision.Deleted == false) )
                {
                    syncObject.Stage = cropstage.Stage;
                    syncObject.Obsolete = cropstage.Obsolete;
                    // The sort order is sent as a string and parsed back on the receiving side.
                    // For example, 638000000000000000 becomes "638000000000000000".
                    syncObject.SortOrder = cropstage.SortOrder.ToString();//Made a string from long to keep same format as Ticks (make one number type)
                }
                 syncObj = syncObject;
            }
            catch
            {
               
            }

            return syncObj;
        }

    }//end CropStageSync class




}//namespace CropRecordsClientDB
