/*
 * Carries the three ids of a changed work order product; each starts as Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class FieldWorkOrderProduct_EventArgs : CR_EventArgs
    {
            public Guid FieldWorkOrderProductID = Guid.Empty;
            public Guid FieldWorkOrderID = Guid.Empty;
            public Guid HerbicideID = Guid.Empty;
    }
}
