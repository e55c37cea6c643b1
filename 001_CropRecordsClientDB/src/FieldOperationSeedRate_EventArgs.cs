/*
 * Event payload naming the affected field operation and seed-rate row.
 */
using System;
namespace CropRecordsClientDB
{
public class FieldOperationSeedRate_EventArgs: CR_EventArgs 
{
    public Guid FieldOperationID = Guid.Empty;
    public Guid FieldOperationSeedRateID = Guid.Empty;
}
}
