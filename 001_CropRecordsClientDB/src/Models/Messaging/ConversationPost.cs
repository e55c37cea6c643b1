/*
 * Builds SQLite schema statements for the messaging tables (conversations and their posts, shares,
 * tags and users) and appends them as plain strings to a list the caller supplies; nothing here
 * touches a database. Each class pairs a CreateTable, which writes the full current layout for a
 * new database, with numbered UpdateN methods that bring an older table up to that layout.
 * CreateTable already contains every column the updates add, so a table made by it must not also
 * receive those updates: adding a column that already exists fails.
 */
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsClientDB.Models.Messaging
{
    public static class ConversationPost_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Inserts must supply conversationpostid, conversationid, contactid and
            // filereferenceid, which are NOT NULL without defaults. The other columns fall back to
            // their DEFAULT or to NULL.
            string sql = "CREATE TABLE conversationposts(" +
                "conversationpostid GUID NOT NULL," +
                "conversationid GUID NOT NULL," +
                "datechangedticks INTEGER default 0," +
                "contactid GUID NOT NULL," +
                "createdby text," +
                "posttimestampticks INTEGER default 0," +
                "posttext text," +
                "filereferenceid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "read INTEGER DEFAULT 0," +
                "unsent INTEGER DEFAULT 0," +
                "sha1checksum text," +
                "filesize INTEGER default 0," +
                "filename text," +
                "modified INTEGER default 0," +
                "CONSTRAINT conversationposts_pkey PRIMARY KEY (conversationpostid));";

            ChangesToMake.Add(sql);
        }
        public static void Update1(List<string> ChangesToMake)
        {
            //Update v22177.0.0
            ChangesToMake.Add("ALTER TABLE conversationposts ADD COLUMN unsent INTEGER");
            // ADD COLUMN without a DEFAULT leaves existing rows NULL, so this sets them to 0 to
            // match the value CreateTable gives new rows.
            ChangesToMake.Add("UPDATE conversationposts SET unsent=0 ");

        }

        public static void Update2(List<string> ChangesToMake)
        {
            //22232.0.0
            ChangesToMake.Add("ALTER TABLE conversationposts ADD COLUMN sha1checksum TEXT"); // text 
            ChangesToMake.Add("ALTER TABLE conversationposts ADD COLUMN filesize INTEGER"); // integer
            ChangesToMake.Add("ALTER TABLE conversationposts ADD COLUMN filename TEXT"); // text
            ChangesToMake.Add("ALTER TABLE conversationposts ADD COLUMN modified INTEGER"); // integer
            // Fills the four new columns in existing rows with empty text and zero instead of
            // NULL.
            ChangesToMake.Add("UPDATE conversationposts SET sha1checksum='', filesize=0,filename='',modified=0 ");

        }


    }
}

namespace CropRecordsClientDB.Models.Messaging
{


    public static class ConversationShare_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // The key is the pair (conversationid, companyid), so each company appears at most
            // once per conversation.
            string sql = "CREATE TABLE conversationshares(" +
                "conversationid GUID NOT NULL," +
                "companyid GUID NOT NULL," +
                "fullname TEXT," +

                "deleted INTEGER DEFAULT 0," +

                "datechangedticks INTEGER default 0," +
                "unsent INTEGER DEFAULT 0," +

                "CONSTRAINT conversationshares_pkey PRIMARY KEY (conversationid,companyid));";

            ChangesToMake.Add(sql);
        }
        public static void Update1(List<string> ChangesToMake)
        {
            //Update v22177.0.0
            ChangesToMake.Add("ALTER TABLE conversationshares ADD COLUMN unsent INTEGER");
            // Backfills existing rows, which the ALTER left NULL.
            ChangesToMake.Add("UPDATE conversationshares SET unsent=0 ");

        }


    }
}
namespace CropRecordsClientDB.Models.Messaging
{

    public static class ConversationTag_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // rowtype is part of the key, so the same rowid can be tagged once per rowtype within
            // a conversation.
            string sql = "CREATE TABLE conversationtags(" +
                "conversationid GUID NOT NULL," +
                "rowid GUID NOT NULL," +
                "rowtype text," +
                "deleted INTEGER DEFAULT 0," +
                "datechangedticks INTEGER default 0," +
                "description text," +
                 "unsent INTEGER DEFAULT 0," +
                "CONSTRAINT conversationtags_pkey PRIMARY KEY (conversationid,rowid,rowtype));";

            ChangesToMake.Add(sql);
        }
        public static void Update1(List<string> ChangesToMake)
        {
            //Update v22177.0.0
            ChangesToMake.Add("ALTER TABLE conversationtags ADD COLUMN description text");
            ChangesToMake.Add("ALTER TABLE conversationtags ADD COLUMN unsent INTEGER");
            // One UPDATE backfills both added columns for rows that existed before the two ALTERs.
            ChangesToMake.Add("UPDATE conversationtags SET description='', unsent=0 ");

        }


    }
}
namespace CropRecordsClientDB.Models.Messaging
{


    public static class ConversationUser_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // The key (conversationid, userid) lists each user once per conversation. contactid
            // takes its DEFAULT text when an insert omits it.
            string sql = "CREATE TABLE conversationusers(" +
                "conversationid GUID NOT NULL," +
                "userid GUID NOT NULL," +
                "fullname TeXT," +

                "deleted INTEGER DEFAULT 0," +
                "datechangedticks INTEGER default 0," +
                "unsent INTEGER DEFAULT 0," +
                "contactid GUID DEFAULT '00000000-0000-0000-0000-000000000000'," +

                "CONSTRAINT conversationusers_pkey PRIMARY KEY (conversationid,userid));";

            ChangesToMake.Add(sql);
        }
        public static void Update1(List<string> ChangesToMake)
        {
            //Update v22177.0.0
            ChangesToMake.Add("ALTER TABLE conversationusers ADD COLUMN unsent INTEGER");
            ChangesToMake.Add("UPDATE conversationusers SET unsent=0 ");
        }

        public static void Update2(List<string> ChangesToMake)
        {
            //22286.0.0

            ChangesToMake.Add("ALTER TABLE conversationusers ADD COLUMN contactid GUID DEFAULT '00000000-0000-0000-0000-000000000000'");
            // The correlated subquery copies the contactid of a contacts row with the same userid.
            // A user with no such row gets NULL here, replacing the column DEFAULT. When several
            // contacts share a userid, SQLite uses whichever row it reads first.
            ChangesToMake.Add("UPDATE conversationusers SET contactid = (select contactid from contacts where contacts.userid=conversationusers.userid)");
        }

    }
}

namespace CropRecordsClientDB.Models.Messaging
{
    public static class Conversation_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // conversationtype uses collate nocase, so comparisons on it ignore letter case.
            // unreadposts is already present here, so a new table never needs Update3.
            string sql = "CREATE TABLE conversations(" +
                "conversationid GUID NOT NULL," +
                "datechangedticks INTEGER default 0," +
                "deleted INTEGER DEFAULT 0," +

                "description Text," +
                "datecreatedticks INTEGER default 0," +

                "archived INTEGER DEFAULT 0," +
                "locked INTEGER DEFAULT 0," +

                "conversationtype Text collate nocase," +
                "postticks INTEGER default 0," +
                "unreadposts INTEGER default 0," + //22301.0.0
                "CONSTRAINT conversations_pkey PRIMARY KEY (conversationid));";

            ChangesToMake.Add(sql);


            // CreateTable also makes the companion conversations_unsent table, keyed one row per
            // conversation. Update2 issues the same statement for databases created before that
            // table existed.
            string sql2= "CREATE TABLE conversations_unsent(conversationid GUID NOT NULL,unsenttext Text,CONSTRAINT conversation_unsent_pkey PRIMARY KEY (conversationid));";
            ChangesToMake.Add(sql2);
        }
        public static void Update1(List<string> ChangesToMake)
        {

            //Update v22177.0.0
            ChangesToMake.Add("ALTER TABLE conversations ADD COLUMN postticks INTEGER");
            // Backfills postticks to 0 in existing rows, as CreateTable's default does for new
            // ones.
            ChangesToMake.Add("UPDATE conversations SET postticks=0 ");
            return;


        }


        public static void Update2(List<string> ChangesToMake)
        {
            //22232.0.0
            string sql = "CREATE TABLE conversations_unsent(conversationid GUID NOT NULL,unsenttext Text,CONSTRAINT conversation_unsent_pkey PRIMARY KEY (conversationid));";
            // The statement has no IF NOT EXISTS, so running it where conversations_unsent already
            // exists fails.
            ChangesToMake.Add(sql);

         }

        public static void Update3(List<string> ChangesToMake)
        {
            //22301.0.0        
            ChangesToMake.Add("ALTER TABLE conversations ADD COLUMN unreadposts INTEGER");
            // Existing conversations start with an unreadposts count of 0.
            ChangesToMake.Add("UPDATE conversations SET unreadposts=0 ");

        }
    }
}
