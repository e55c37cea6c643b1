
using NLog;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Helper class for passing around this type
    /// </summary>
    public class FarmAcresTotal
    {
        /// <summary>
        /// Public fields rather than properties; all start at zero.
        /// </summary>
        public double AcresNominal;
        public double AcresGPS;
        public long FieldCount;

    }
}
