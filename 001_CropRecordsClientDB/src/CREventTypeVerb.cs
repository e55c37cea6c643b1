/*
 * Names the kind of change an event carries: create, update, destroy, or an unrecognized kind.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using NLog;
using System.Net.Http;
using System.Net.Http.Headers;

namespace CropRecordsClientDB
{
    public enum CREventTypeVerb
    {
        Create,
        Update,
        Destroy,
        Unknown,
    }
}
