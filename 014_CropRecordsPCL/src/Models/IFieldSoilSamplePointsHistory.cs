/*
 * A history entry for a field's soil sample points, recording the contact, an operation string and
 * a timestamp in ticks. Delete and Save each come with and without a sourceScreen Guid, and Delete
 * also comes with an AddRevision flag.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models
{
    public interface IFieldSoilSamplePointsHistory
    {
        Guid FieldID { get; set; }
        Guid ContactID { get; set; }
        Guid FieldSoilSamplePointsHistoryID { get; set; }
        string Operation { get; set; }
        long TimeStampTicks { get; set; }

        void Delete();

        void Delete(bool AddRevision);

        void Delete(bool AddRevision, Guid sourceScreen);

        void Delete(Guid SourceScreen);

        bool Load(Guid FieldSoilSamplePointsHistoryIDToLoad);

        Guid RowID();

        void Save();

        void Save(Guid sourceScreen);
    }
}
