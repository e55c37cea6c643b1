/*
 * Carries an invoice's ID, its company and grower IDs and its invoice type as event data.
 */
using System;

namespace CropRecordsClientDB
{
	public class CompanyInvoice_EventArgs : CR_EventArgs
	{
		public Guid CompanyInvoiceID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Guid GrowerID = Guid.Empty;
        public string InvoiceType = "";
	} 
}
