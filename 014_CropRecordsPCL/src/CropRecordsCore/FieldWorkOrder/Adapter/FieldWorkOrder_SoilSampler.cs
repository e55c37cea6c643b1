/*
 * Holds a farm contact ID and contact ID, both defaulting to Guid.Empty.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public class FieldWorkOrder_SoilSampler 
    {
        public Guid FarmContactID { get; set; } = Guid.Empty;
        public Guid ContactID { get; set; } = Guid.Empty;
    }
}
