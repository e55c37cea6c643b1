/*
 * Carries a changed planting's farm, field and planting IDs and its crop year. Each field stays at
 * zero or Guid.Empty until set.
 */
using System;

using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using static CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter;

namespace CropRecordsClientDB
{
    public class CropPlanting_EventArgs : CR_EventArgs
    {
        public int CropYear = 0;
        public Guid FarmID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
    }

}
