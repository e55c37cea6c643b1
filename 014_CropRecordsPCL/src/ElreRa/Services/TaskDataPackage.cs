using System.Collections.Generic;
using ElreRa.Models;

namespace ElreRa.Services
{
    /// <summary>
    /// Container class that encapsulates all components of the exportable data set.
    /// This includes the main TaskData object, external files (.gz files), and grid binary files.
    /// </summary>
    public class TaskDataPackage
    {
        /// <summary>
        /// The main task data configuration and metadata
        /// </summary>
        public TaskData TaskData { get; set; } = new TaskData();

        /// <summary>
        /// External files that were referenced in operations and read as gzipped content.
        /// Key is file path, value is container with gzip and text representations.
        /// </summary>
        public Dictionary<string, ExternalFileContainer>? ExternalFiles { get; set; } = new Dictionary<string, ExternalFileContainer>();

        /// <summary>
        /// Raw binary grid files keyed by grid name.
        /// These are the small binary files (~240 bytes empirically) referenced by operations.
        /// </summary>
        public Dictionary<string, byte[]>? GridFiles { get; set; } = new Dictionary<string, byte[]>();

        /// <summary>
        /// The grid files as dense 2D arrays, keyed by grid name.
        /// Note that only the multiple constant option for ParsedGridFiles is supported in this object currently.
        /// </summary>
        public Dictionary<string, GridData>? ParsedGridFiles { get; set; } = new Dictionary<string, GridData>();
    }
}
