/*
 * Supplies SQL text for the topics table and its numbered updates, and holds a one-off cleanup
 * routine. The cleanup removes a fixed set of topics from the topics table and from the three
 * tables keyed by topic. It then looks up the root directory constant and deletes one fixed folder
 * beneath it. Each database step runs inside SqliteDatabaseLocker.LockDatabaseAsync on its own
 * connection, and the disk step starts only after all database deletes have finished.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB.Files;
using CropRecordsPCL.Models;
using System.Data.SQLite;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncTopic_DB
    {
        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            // Topics are keyed by filesynctopicid. Parent, company, farm and field IDs are NOT
            // NULL GUIDs, and permission and status flags are INTEGER columns defaulting to 0.
            ChangesToMake.Add("CREATE TABLE filesynctopics(filesynctopicid GUID NOT NULL,description Text,topictype Text,parentobjecttype Text,folderlocation Text,parenttopicid GUID NOT NULL,pathrelativetoparent Text,companyid GUID NOT NULL,farmid GUID NOT NULL,fieldid GUID NOT NULL,locked INTEGER DEFAULT 0,canread INTEGER DEFAULT 0,canwrite INTEGER DEFAULT 0,candelete INTEGER DEFAULT 0,isowner INTEGER DEFAULT 0,active INTEGER DEFAULT 0,folderpath Text,lasttopichistoryversion Text,lastarchivehistoryversion Text,topicchangedticks integer default 0,newtopic INTEGER DEFAULT 0,filterschanged INTEGER DEFAULT 0,movetofolderpath Text,movetofoldererrormessage Text,movetofoldererror INTEGER DEFAULT 0,folderpathowner INTEGER DEFAULT 0,CONSTRAINT filesynctopics_pkey PRIMARY KEY (filesynctopicid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
            return;
        }

        public static void Update1(List<string> ChangesToMake)
        {
            // Sets active to 1 on every existing row; there is no filter.
            ChangesToMake.Add("UPDATE filesynctopics set active=1");
        }

        public static void Update2(List<string> ChangesToMake)
        {
            // DEFAULT '' gives rows already present an empty string instead of NULL. SQLite's ADD
            // COLUMN fails if the column already exists.
            ChangesToMake.Add("ALTER table filesynctopics ADD COLUMN lastarchivehistoryversion Text DEFAULT ''");
        }

        public static void Update3(List<string> ChangesToMake)
        {
            // Existing rows get folderpathowner 0.
            ChangesToMake.Add("ALTER table filesynctopics ADD COLUMN folderpathowner INTEGER DEFAULT 0");
        }

        /// <summary>
        /// Steps run in this order: database deletes for every listed topic, then the root
        /// directory lookup, then removal of the folder on disk. A second run deletes no rows, and
        /// it skips the disk step once the folder is gone.
        /// </summary>
        public static async Task FixRenronexScrewup(DBInfo dbinfo)
        {
            try
            {
                // The direct list holds the main topic and the topics for its related data, each
                // labelled by the comment above it.
                List<Guid> directTopicIDs = new List<Guid>();
                //Main topic
                directTopicIDs.Add(new Guid("5539f6cd-b5e9-4919-bb84-ded3bc7a3ae4"));
                //Topic Histories
                directTopicIDs.Add(new Guid("bc8581fe-faa0-4c4b-9bd8-3f9b4e781d5f"));
                //Directory Exclusions
                directTopicIDs.Add(new Guid("a54cff7c-9c06-4b81-8faa-1d0ccf40a69c"));
                //filesyncfiles
                directTopicIDs.Add(new Guid("060f966f-7f88-4972-a033-97e88a8bbc26"));
                //SDSes
                directTopicIDs.Add(new Guid("1e1dce04-e27d-4f01-a2ac-19efda5af373"));
                //FileInstruction
                directTopicIDs.Add(new Guid("5eb8303c-c883-4126-8fcc-111c5016b2ba"));
                //ChangeGUID
                directTopicIDs.Add(new Guid("3fe599de-fa07-430f-8203-e4ebe7d7be26"));
                //gasleaks
                directTopicIDs.Add(new Guid("a8965ec3-26cb-4b27-a237-abc82ba10a4a"));
                //gasleakportconfiguration
                directTopicIDs.Add(new Guid("2beb0d35-af31-457b-8711-e1755b97ffee"));
                //gasleakroutestatus
                directTopicIDs.Add(new Guid("e4c83fcb-0263-4286-9a83-7458442efd88"));
                //gasleakrowdata
                directTopicIDs.Add(new Guid("a29a0560-0173-49a3-9a9c-9824bd3231a8"));
                //gaslog
                directTopicIDs.Add(new Guid("108a4628-682c-4c34-9964-0a7ad664910b"));
                //gasprodinfo
                directTopicIDs.Add(new Guid("26a64b28-bee8-4e7e-a0b0-475bc1ef401b"));
                //gasrowlog
                directTopicIDs.Add(new Guid("968630f2-f520-44b6-b84e-e7ef2285016f"));
                //ganggenerallogitems
                directTopicIDs.Add(new Guid("73f14760-8cc3-4eb6-b545-ac1d4331f089"));
                //ganggenerallogs
                directTopicIDs.Add(new Guid("895e8508-e8e1-4779-b969-026029ec2db4"));
                //ganggeneralprodinfo
                directTopicIDs.Add(new Guid("be77ef22-4324-4bf2-806d-d2162d1b5ad8"));
                //gangplotsampleinfo
                directTopicIDs.Add(new Guid("171a5095-ea95-4bed-acec-79f8d490b3e6"));
                //gangsensorassociations
                directTopicIDs.Add(new Guid("e90c3a49-7bd1-47e4-926c-d6f468e52d29"));
                //gridsamples
                directTopicIDs.Add(new Guid("d5df1da2-b83b-45ac-a295-fb7812d60037"));
                //liquidapplicationdata
                directTopicIDs.Add(new Guid("3040268a-d06d-4616-9337-985db4bc3bea"));
                //liquidapplicationdatarows
                directTopicIDs.Add(new Guid("8dea1a7a-1c00-4ffb-b925-4e02e78aa1b6"));
                //liquidapplicationdataval
                directTopicIDs.Add(new Guid("6de4c616-19c5-4565-8911-0ce5527ff132"));
                //livereyeslogs
                directTopicIDs.Add(new Guid("cc083774-b414-422c-bf18-92279ad017af"));
                //livereyesprodinfo
                directTopicIDs.Add(new Guid("eae8efb6-5333-4b8d-b229-968faa075711"));
                //livereyesrows
                directTopicIDs.Add(new Guid("2da36673-0cec-41df-b372-de8ce047e8b2"));
                //livereyesdata
                directTopicIDs.Add(new Guid("9058f1cb-b898-406d-816b-c93b612ceb79"));
                //multicoverage
                directTopicIDs.Add(new Guid("9735d627-c86a-451a-9720-0a21cdd6c166"));
                //multicoveragegridsample
                directTopicIDs.Add(new Guid("1a7590ec-054c-40a9-861a-34ee4ad606f0"));
                //multicoveragequestion
                directTopicIDs.Add(new Guid("7cf2c7ae-365f-4b16-acd5-9de2390d0d19"));
                //multicoveragequestionoption
                directTopicIDs.Add(new Guid("aa389648-dade-40cd-9fb0-0e510cb3fd67"));
                //multicoveragequestionresponse
                directTopicIDs.Add(new Guid("f6d54c4f-8070-48e9-83a1-a150c0245f59"));
                //mycoverages
                directTopicIDs.Add(new Guid("094e3292-bfea-434b-bfeb-abdb4b8ab8f4"));
                //mycoveragesquestions
                directTopicIDs.Add(new Guid("f25e5c8a-c2e6-4c0f-b8e1-4edc8bab3ccc"));
                //prodinfo
                directTopicIDs.Add(new Guid("f8fb749e-4f46-4b9a-8ae0-22d14541d397"));
                //prodinfolandoperationlinks
                directTopicIDs.Add(new Guid("e2732f2a-43c4-4fcc-bc21-b16cdcb4406a"));
                //pushdislogs
                directTopicIDs.Add(new Guid("89b9ba71-9c30-4c7c-bd9e-d99a6f4dc1a3"));
                //pushdisprodinfo
                directTopicIDs.Add(new Guid("3160cab3-3452-4725-9ff9-2dfc8628038b"));
                //pushdisresults
                directTopicIDs.Add(new Guid("1a18c536-8a7b-4869-befd-3cb3d1fac695"));
                //samples
                directTopicIDs.Add(new Guid("d2b0239c-0fe5-4f59-bdcd-217cba6454b3"));
                //samplesets
                directTopicIDs.Add(new Guid("9b2fd5b4-1c3c-4a38-a73c-e90cc6266b6e"));
                // These two IDs carry no label but are handled like the rest.
                directTopicIDs.Add(new Guid("2bccda76-4b8d-4916-979c-1dfb7617aa20"));
                directTopicIDs.Add(new Guid("496caeb4-92b4-42fd-95b9-f7d964e1cccb"));
                // The indirect list differs only by name; below, both lists go through the same
                // deletion.
                List<Guid> indirectTopicIDs = new List<Guid>();
                //filesync data
                indirectTopicIDs.Add(new Guid("2fca80c0-0f21-4ba4-a74c-9fef4acac0f3"));

                // Direct IDs come first, then indirect ones, and deletion follows this order.
                List<Guid> combinedTopicIds = new List<Guid>();
                foreach (Guid g in directTopicIDs)
                {
                    combinedTopicIds.Add(g);
                }
                foreach (Guid g in indirectTopicIDs)
                {
                    combinedTopicIds.Add(g);
                }

                // Each topic takes its own lock and connection, with no surrounding transaction.
                // If one delete throws, topics earlier in the list stay deleted and later ones are
                // untouched.
                foreach (Guid filesynctopicid in combinedTopicIds)
                {
                    //Delete from the topics table
                    await SqliteDatabaseLocker.LockDatabaseAsync(() => {
                        DeleteTopicsQuery(dbinfo, filesynctopicid);
                    }).ConfigureAwait(false);
                }

                //Delete from the filesystem
                string rootDirectory = "";
                // The lambda assigns the captured rootDirectory, which is read only after the
                // await completes.
                await SqliteDatabaseLocker.LockDatabaseAsync(() => {
                    rootDirectory = GetRootDirectoryQuery(dbinfo);
                }).ConfigureAwait(false);

                // An empty string means no {RootDirectory} row was found or its value was empty or
                // NULL, and the disk step is then skipped.
                if (rootDirectory != "")
                {
                    // The fixed relative path uses backslash separators, which name nested folders
                    // on Windows.
                    string deletedDir = Path.Combine(rootDirectory, "ObvaTra Consulting\\SELSAVIO Data\\ObvaTraConsulting\\Renronex Ag");
                    // Skipping a missing folder keeps the disk step from failing when the folder
                    // was never created or is already gone.
                    if (Directory.Exists(deletedDir) == true)
                    {
                        CRDirectoryIO io = new CRDirectoryIO();
                        // The contents are emptied first, then the emptied folder itself is
                        // deleted.
                        io.EmptyDirectory(new FilePathApp(deletedDir));
                        io.Delete(new FilePathApp(deletedDir));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the database or the disk, is rethrown to the caller after its
                // text is captured into a local.
                string mt = ex.ToString();
                throw ex;
            }
        }

        /// <summary>
        /// Runs the four deletes in list order on one open connection, each as a new command with
        /// the topic ID bound as a parameter rather than spliced into the SQL. A topic with no rows
        /// in some table simply deletes nothing there.
        /// </summary>
        static void DeleteTopicsQuery(DBInfo dbinfo, Guid filesynctopicid)
        {
            List<string> inserts = new List<string>();
            inserts.Add("DELETE FROM filesynctopics WHERE filesynctopicid=@filesynctopicid");
            inserts.Add("DELETE FROM filesynctopichistories WHERE filesynctopicid=@filesynctopicid");
            inserts.Add("DELETE FROM filesynctopicdirectoryexclusions WHERE filesynctopicid=@filesynctopicid");
            inserts.Add("DELETE FROM filesyncfiles WHERE filesynctopicid=@filesynctopicid");
            using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();
                foreach (string insert in inserts)
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(insert, conn))
                    {
                        cmd.Parameters.AddWithValue("@filesynctopicid", filesynctopicid); 
                        cmd.ExecuteNonQuery();
                    }
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the value of the first matching constant row, or an empty string when there is
        /// none. A NULL value also comes back empty, since DBNull.ToString returns an empty string.
        /// </summary>
        static string GetRootDirectoryQuery(DBInfo dbinfo)
        {
            string retval = "";
            // The braces are part of the stored constant name and are matched literally.
            string select = "SELECT folderconstantvalue FROM filesyncfolderconstants WHERE folderconstantname='{RootDirectory}'";
            using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(select, conn))
                {
                    conn.Open();
                    // The adapter fills a DataTable from the command, and only the first row is
                    // read.
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        sda.Fill(dt);

                        if(dt != null && dt.Rows.Count > 0)
                        {
                            retval = dt.Rows[0]["folderconstantvalue"].ToString();
                        }
                    }
                }
                conn.Close();
            }
            return retval; 
        }
    }
}
