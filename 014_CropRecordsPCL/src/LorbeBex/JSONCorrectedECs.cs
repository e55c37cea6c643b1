using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.LorbeBex
{
    /// <summary>
    /// Compensated EC values for the point named by lorbebexpointid.
    /// </summary>
    public class JSONCorrectedECs
    {
        public Guid lorbebexpointid;
        public bool pointIsValid;
        public double conductivity05comp;
        public double conductivity10comp;
    }
}
