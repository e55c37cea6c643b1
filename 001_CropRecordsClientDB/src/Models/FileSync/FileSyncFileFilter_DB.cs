/*
 * Appends the SQL for filesyncfilefilters. Each row, keyed by its own GUID, holds a filter text, a
 * filtertype, an enabled flag, a filterpriority, a description and required company, farm and
 * field ids.
 */
using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncFileFilter_DB
    {
        #region Create/Update

        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(@"CREATE TABLE filesyncfilefilters(filesyncfilefilterid GUID NOT NULL,companyid GUID NOT NULL,farmid GUID NOT NULL,fieldid GUID NOT NULL,filter Text,enabled INTEGER default 0,filtertype Text,filterpriority INTEGER default 0,description Text,CONSTRAINT filesyncfilefilters_pkey PRIMARY KEY (filesyncfilefilterid));");
        }
        #endregion
    }
}
