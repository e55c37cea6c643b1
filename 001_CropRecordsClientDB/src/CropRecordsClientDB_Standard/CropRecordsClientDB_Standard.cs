/*
 * Provides process-wide pieces for the client database layer: a FileSyncGlobal created when its
 * holder class is first used, a factory that returns the Windows topography wrapper, and a token
 * cache that is set up on demand from a data directory.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.LandMapRLibrary;
using CropRecordsPCL.Models;
using JalmeDor.Core.Login;
using CropRecordsClientDB_Standard.Login.JalmeDorLogin;
using CropRecordsClientDB_Standard.TopographyModeller;

namespace CropRecordsClientDB_Standard
{
    public class CropRecordsClientDB_StandardAssemblyPlaceHolder
    {
    }
    public static class FileSyncGlobalStatic
    {
        public static CropRecordsClientDB.FileSyncGlobal FileSyncGlobal { get; private set; } = new CropRecordsClientDB.FileSyncGlobal();
    }


    public class Topography_Wrapper_Factory_Windows : TopographyModeller_Wrapper_Factory
    {
        public override TopographyModeller_Wrapper GetTopographyModellerWrapper()
        {
            return new TopographyModeller_Wrapper_Windows();
        }
    }

    public static class SingletonSRTokenCacheHelper
    {
        static MELLAREXTokenCache _instance;
        public static MELLAREXTokenCache Instance { get { return _instance; } }

        /// <summary>
        /// Instance stays null until Init runs. Once the cache exists, later calls return at once,
        /// so the first directory path passed is the one used.
        /// </summary>
        public static void Init(string dataDirectoryPath)
        {
            if(_instance != null)
                return;
            
            {
            _instance = new SRTokenCacheToDisk(new TokenCacheSaver_Desktop(dataDirectoryPath));
            }
        }
    }
}
