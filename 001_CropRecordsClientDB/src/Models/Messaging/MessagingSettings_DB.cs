/*
 * Queues the messagingsettings table and seeds its single row, id 1, with both tick counters at 0;
 * MessagingSettingsRepository reads and updates that row by id.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.Messaging
{
    public static class MessagingSettings_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {

            ChangesToMake.Add(@"CREATE TABLE messagingsettings(messagingsettingid INTEGER NOT NULL,getconversationsticks INTEGER default 0,getpoststicks INTEGER default 0,CONSTRAINT messagingsettings_pkey PRIMARY KEY (messagingsettingid));");
            ChangesToMake.Add(@"INSERT INTO messagingsettings (messagingsettingid, getconversationsticks, getpoststicks) VALUES (1,0,0) ");
        }
    }
}
