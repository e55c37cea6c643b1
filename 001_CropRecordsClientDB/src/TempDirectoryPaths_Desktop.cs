using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Registered as a singleton, so it reads UserDBInfo on every access rather than caching paths,
    /// to follow user database changes.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class TempDirectoryPaths_Desktop : CropRecordsPCL.Models.ITempDirectoryPaths
    {
        /// <summary>
        /// Reference to our CRDataContext object
        /// </summary>
        private CRDataContext crDataContext;
        /// <summary>
        /// Our constructor that is using dependency injection to get a CRDataContext instance as a parameter
        /// </summary>
        /// <param name="crDataContext">A CRDataContext instance automatically injected</param>
        public TempDirectoryPaths_Desktop(CRDataContext crDataContext)
        {
            // save a local reference so we can reference client db for current data even as it changes
            this.crDataContext = crDataContext;
        }

        public FilePathApp TempDirectory { get
            {
                // With no user database loaded, an empty path is returned instead of throwing.
                if (crDataContext.UserDBInfo==null)
                {
                    return new FilePathApp("");
                }
                return new FilePathApp(crDataContext.UserDBInfo.TempDirectory);
            }
        }
        public FilePathApp TempDirectoryDaily { get
            {
                if (crDataContext.UserDBInfo == null)
                {
                    return new FilePathApp("");
                }
                return new FilePathApp(crDataContext.UserDBInfo.TempDirectoryDaily);
            }
        }
    }
}
