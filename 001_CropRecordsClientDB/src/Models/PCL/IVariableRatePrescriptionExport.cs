using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// An export of a variable-rate prescription.
    /// </summary>
    public interface IVariableRatePrescriptionExport
    {
        string PrescriptionType { get; set; }
        long ExportTimeStampTicks { get; set; }
        IFarmContact IFarmContact { get; set; }
    }
}
