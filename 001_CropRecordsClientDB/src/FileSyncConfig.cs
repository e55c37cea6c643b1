/*
 * XML root object holding the file sync users; the list starts out empty.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public class FileSyncConfig
    {
        public List<FileSyncUser> FileSyncUsers = new List<FileSyncUser>();
    }
}
