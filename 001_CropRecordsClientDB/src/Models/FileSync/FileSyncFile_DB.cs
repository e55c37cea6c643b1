/*
 * Queues the schema of filesyncfiles, one row per synced file or directory, and the numbered
 * updates that move an older table to that schema. CreateTable gives the current shape with all
 * seven indexes, and Update1 rebuilds the table by rename, create and copy. The later updates add
 * columns, indexes, a cleanup delete and a maintenance flag. Every method only appends SQL to
 * ChangesToMake, so the caller decides when and in what order it runs.
 */
using CropRecordsPCL.Enums;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncFile_DB
    {
        #region Create/Update

        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            // The folder, parentfolder, relativepath and filepath columns use collate nocase, so
            // equality tests and their indexes treat ASCII case as equal: "Docs/A.txt" and
            // "docs/a.txt" match the same row.
            ChangesToMake.Add(@"CREATE TABLE filesyncfiles(filesyncfileid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,downloaded INTEGER DEFAULT 0,filedatechangedticks INTEGER default 0,filedatecreatedticks INTEGER default 0,isdirectory INTEGER default 0,lockdirectory INTEGER default 0,sha1checksum Text,filesize INTEGER default 0,folder Text collate nocase,parentfolder Text collate nocase,relativepath Text collate nocase,filepath Text collate nocase,filename Text,changed INTEGER DEFAULT 0,conflicted INTEGER DEFAULT 0,filesynctopichistoryid GUID NOT NULL,filesynctopicid GUID NOT NULL,foldermoveid GUID NOT NULL,syncenabled INTEGER DEFAULT 0,replacing INTEGER DEFAULT 0,opdiagnostics Text,filedatechangedtickslocal INTEGER default 0,archived INTEGER DEFAULT 0,autodownload INTEGER DEFAULT 1,manualdownload INTEGER DEFAULT 0,CONSTRAINT filesyncfiles_pkey PRIMARY KEY (filesyncfileid));");

            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_filepath_key ON filesyncfiles(filepath);");
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_folder_key ON filesyncfiles(folder);");
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_parentfolder_key ON filesyncfiles(parentfolder);");
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_filesynctopicid_key ON filesyncfiles(filesynctopicid);");
            // Leading with filesynctopicid lets this index serve filters on the topic alone as
            // well as on topic plus path.
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_filesynctopicidandfilepath_key ON filesyncfiles(filesynctopicid, filepath);");
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_sha1checksum_key ON filesyncfiles(sha1checksum);");
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_topicidandfolder_key ON filesyncfiles(filesynctopicid,folder);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake, DBInfo dbinfo)
        {
            // The indexes must be dropped before the rename, because the CREATE INDEX statements
            // below use the same names.
            ChangesToMake.Add(@"DROP INDEX IF EXISTS filesyncfiles_filepath_key");
            ChangesToMake.Add(@"DROP INDEX IF EXISTS filesyncfiles_folder_key");
            ChangesToMake.Add(@"DROP INDEX IF EXISTS filesyncfiles_parentfolder_key");
            ChangesToMake.Add(@"DROP INDEX IF EXISTS filesyncfiles_filesynctopicid_key");
            ChangesToMake.Add(@"DROP INDEX IF EXISTS filesyncfiles_filesynctopicidandfilepath_key");
            // The rename keeps the old rows under filesyncfilestempcopy so the INSERT ... SELECT
            // at the end can read them back into the new table.
            ChangesToMake.Add(@"ALTER TABLE filesyncfiles RENAME TO filesyncfilestempcopy");
            // The table is rebuilt with the schema of this version only, so the later ALTER updates
            // add the newer columns.
            ChangesToMake.Add(@"CREATE TABLE filesyncfiles(filesyncfileid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,downloaded INTEGER DEFAULT 0,filedatechangedticks INTEGER default 0,filedatecreatedticks INTEGER default 0,isdirectory INTEGER default 0,lockdirectory INTEGER default 0,sha1checksum Text,filesize INTEGER default 0,folder Text collate nocase,parentfolder Text collate nocase,relativepath Text collate nocase,filepath Text collate nocase,filename Text,changed INTEGER DEFAULT 0,conflicted INTEGER DEFAULT 0,filesynctopichistoryid GUID NOT NULL,filesynctopicid GUID NOT NULL,foldermoveid GUID NOT NULL,syncenabled INTEGER DEFAULT 0,CONSTRAINT filesyncfiles_pkey PRIMARY KEY (filesyncfileid));");
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_filepath_key ON filesyncfiles(filepath);");
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_folder_key ON filesyncfiles(folder);");
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_parentfolder_key ON filesyncfiles(parentfolder);");
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_filesynctopicid_key ON filesyncfiles(filesynctopicid);");
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_filesynctopicidandfilepath_key ON filesyncfiles(filesynctopicid, filepath);");

            // Both column lists name the same 21 columns in the same order, matching the table
            // just created. Any old column not listed here is not carried into the new table.
            ChangesToMake.Add(@"INSERT INTO filesyncfiles(filesyncfileid,deleted,obsolete,downloaded,filedatechangedticks,filedatecreatedticks,isdirectory,lockdirectory,sha1checksum,filesize,folder,parentfolder,relativepath,filepath,filename,changed,conflicted,filesynctopichistoryid,filesynctopicid,foldermoveid,syncenabled) SELECT filesyncfileid,deleted,obsolete,downloaded,filedatechangedticks,filedatecreatedticks,isdirectory,lockdirectory,sha1checksum,filesize,folder,parentfolder,relativepath,filepath,filename,changed,conflicted,filesynctopichistoryid,filesynctopicid,foldermoveid,syncenabled FROM filesyncfilestempcopy;");
        }

        public static void Update2(List<string> ChangesToMake, DBInfo dbinfo)
        {
            // Existing rows receive the default 0 in the new column.
            ChangesToMake.Add(@"ALTER TABLE filesyncfiles ADD COLUMN replacing INTEGER DEFAULT 0");
        }

        public static void Update3(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(@"ALTER TABLE filesyncfiles ADD COLUMN opdiagnostics Text");
            // ALTER TABLE without a default leaves the new column NULL in existing rows, so this
            // UPDATE sets them all to an empty string.
            ChangesToMake.Add(@"UPDATE filesyncfiles SET opdiagnostics=''");
        }

        public static void Update4(List<string> ChangesToMake)
        {
            // This index name differs from the index built in
            // CreateTable.
            ChangesToMake.Add(@"CREATE INDEX filesyncfiles_filesynctopicidandfolder_key ON filesyncfiles(filesynctopicid, folder);");
        }

        public static void Update5(List<string> ChangesToMake)
        {
            // LIKE '%.crtemp' matches any filename ending in .crtemp, ignoring ASCII case, so a
            // row named "report.CRTEMP" is deleted too.
            ChangesToMake.Add(@"DELETE from filesyncfiles where filename like '%.crtemp'");
        }

        public static void Update6a(List<string> ChangesToMake, DBInfo dbinfo)
        {
            // Rows present when this runs get -1 in filedatechangedtickslocal, while CreateTable
            // declares default 0 for the same column.
            ChangesToMake.Add(@"ALTER TABLE filesyncfiles ADD COLUMN filedatechangedtickslocal INTEGER default -1;");
        }

        public static void Update7(List<string> ChangesToMake)
        {
            ChangesToMake.Add(@"ALTER TABLE filesyncfiles ADD COLUMN archived INTEGER DEFAULT 0");
            // autodownload defaults to 1, so every existing file is marked for automatic download,
            // while archived starts at 0.
            ChangesToMake.Add(@"ALTER TABLE filesyncfiles ADD COLUMN autodownload INTEGER DEFAULT 1");
        }

        public static void Update8(List<string> ChangesToMake)
        {
            ChangesToMake.Add(@"ALTER TABLE filesyncfiles ADD COLUMN manualdownload INTEGER DEFAULT 0");
        }

        public static void Update9(List<string> ChangesToMake)
        {
            // IF NOT EXISTS makes this a no-op where CreateTable already built an index of this
            // name.
            ChangesToMake.Add(@"CREATE INDEX IF NOT EXISTS filesyncfiles_sha1checksum_key ON filesyncfiles(sha1checksum);");
        }

        public static void Update10(List<string> ChangesToMake)
        {
            // Same guard as Update9, for the topic-and-folder index that CreateTable also creates.
            ChangesToMake.Add(@"CREATE INDEX IF NOT EXISTS filesyncfiles_topicidandfolder_key ON filesyncfiles(filesynctopicid,folder);");
        }

        public static void Update11(List<string> ChangesToMake)
        {
            // OR IGNORE skips the row instead of raising an error when it would break a constraint
            // of filesyncmaintenanceflags, such as a duplicate key.
            ChangesToMake.Add(@"INSERT OR IGNORE INTO filesyncmaintenanceflags (filesyncmaintenanceflag) VALUES('RemoveDeletedFileSyncFilesFix1')");
        }

        #endregion
    }
}
