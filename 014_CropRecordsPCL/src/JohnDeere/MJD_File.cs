/*
 * Plain data holder made of public fields that describe a file entry; the size is a long, and the
 * timestamps and several flags are kept as strings.
 */
using System;

namespace CropRecordsPCL.JohnDeere
{
    public class MJD_File
    {
        public string Name;
        public string Type;
        public string CreatedTime;
        public string ModifiedTime;
        public long nativeSize;
        public string source;
        public bool transferPending;
        public string visibleViaShare;
        public bool shared;
        public string status;
        public string invalidFileReasonText;
        public string archived;
        public string success;
    }
}
