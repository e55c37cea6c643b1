/*
 * Event data naming one crop disease and the crop it belongs to; both IDs start as Guid.Empty
 * until whoever raises the event fills them in.
 */
using System;

namespace CropRecordsClientDB
{
    using System;
    using System.Data.SQLite;
    using Newtonsoft.Json;
    using System.IO.Compression;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Services;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;
    using CropRecordsClientDB;

    public class CropDisease_EventArgs : CR_EventArgs
    {
        public Guid CropID = Guid.Empty;
        public Guid CropDiseaseID = Guid.Empty;
    }
}
