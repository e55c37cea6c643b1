/*
 * Carries the four IDs of a changed field operation product row, and each one defaults to
 * Guid.Empty.
 */
using System;

namespace CropRecordsClientDB
{
	public class FieldOperationProduct_EventArgs : CR_EventArgs
	{
		public Guid FieldOperationProductID = Guid.Empty;
		public Guid FieldOperationID = Guid.Empty;
		public Guid HerbicideID = Guid.Empty;
		public Guid FieldWorkOrderProductID = Guid.Empty;

		public FieldOperationProduct_EventArgs()
		{

		}
	}
}
