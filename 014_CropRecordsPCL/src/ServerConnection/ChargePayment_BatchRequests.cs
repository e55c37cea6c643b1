/*
 * Request bodies for batch charge-payment changes. Each names one invoice and a payment ID list
 * that starts empty, and the defer form also carries the new payment date.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
	public class ChargePayment_BatchSetToDoNotBill_RequestDTO
	{
		public Guid InvoiceID { get; set; } = Guid.Empty;
		public List<Guid> InvoiceChargePaymentIDs { get; set; } = new List<Guid>();
	}

	public class ChargePayment_BatchDeferChargePayment_RequestDTO
	{
		public long UpdatedPaymentDateTicks { get; set; }
		public Guid InvoiceID { get; set; } = Guid.Empty;
		public List<Guid> InvoiceChargePaymentIDs { get; set; } = new List<Guid>();
	}
}
