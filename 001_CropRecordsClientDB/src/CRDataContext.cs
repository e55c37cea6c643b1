/*
 * Holds three database descriptors (file sync, login and user data) and a logger, all set once in
 * the constructor and exposed read-only to the repositories that receive this context.
 */
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    public class CRDataContext
    {
        ILogger<CRDataContext> _logger;

        public DBInfo FileSyncDBInfo { get; }

        public DBInfo LoginDBInfo { get; }
        public DBInfo UserDBInfo { get; }
        public CRDataContext(ILogger<CRDataContext> logger, DBInfo fileSyncDBInfo, DBInfo loginDBInfo, DBInfo userDBInfo)
        {
            _logger = logger;
            FileSyncDBInfo = fileSyncDBInfo;
            LoginDBInfo = loginDBInfo;
            UserDBInfo = userDBInfo;
        }
    }
}
