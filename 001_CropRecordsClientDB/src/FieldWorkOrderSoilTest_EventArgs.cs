/*
 * Event payload naming the changed soil test, its field and its work order; each defaults to
 * Guid.Empty.
 */
using System;

namespace CropRecordsClientDB {
	public class FieldWorkOrderSoilTest_EventArgs : CR_EventArgs {
		
		public Guid FieldWorkOrderSoilTestID = Guid.Empty;
public Guid FieldID = Guid.Empty;
public Guid FieldWorkOrderID = Guid.Empty;
	}
}
