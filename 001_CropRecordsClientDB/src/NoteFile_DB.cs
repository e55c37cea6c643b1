/*
 * Supplies schema setup for the notefiles table; CreateTable appends its CREATE TABLE statement to
 * a list the caller owns rather than executing it.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class NoteFile_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // notefileid is the primary key, and deleted defaults to 0, matching the 0/1 flag that
            // NoteFile writes.
            ChangesToMake.Add("CREATE TABLE notefiles(notefileid GUID NOT NULL,noteid GUID NOT NULL,deleted INTEGER DEFAULT 0,filereferenceid GUID NOT NULL,gpslocationid GUID NOT NULL,CONSTRAINT notefiles_pkey PRIMARY KEY (notefileid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
