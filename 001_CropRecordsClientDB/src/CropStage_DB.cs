using System;
using System.Collections.Generic;
using System.Data.SQLite;


/*
######################    IMPORTANT NOTE    ###########################
// #THESE ARE AUTOMATICALLY GENERATED CLASSES. IF YOU EDIT THEM, YOUR EDITS WILL BE OVERWRITTEN THE NEXT TIME CLASS GENERATOR RUNS.
*/
namespace CropRecordsClientDB
{
    public static class CropStage_DB
    {
        //Put Public Static Methods Here
    
   
        public static void CreateTable(List<String> ChangesToMake)
        {
            // Stage text is compared case-insensitively because of COLLATE NOCASE. The ID column
            // is the primary key, so one row exists per stage.
            ChangesToMake.Add("CREATE TABLE cropstages(cropstageid GUID NOT NULL,sortorder INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,stage Text COLLATE NOCASE,CONSTRAINT cropstages_pkey PRIMARY KEY (cropstageid));"
            );
        }//end function CreateTable

        public static void InitializeData(DBInfo dbinfo)
        {
            
        }

    }//end CropStageDB class

}//namespace CropRecordsClientDB
