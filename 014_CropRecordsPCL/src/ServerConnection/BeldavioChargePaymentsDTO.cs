/*
 * Data shapes exchanged with the server for charge payments. A payment row carries its IDs,
 * amount, payment date as a long, a billable flag and an optional nested charge. The result
 * wrappers hold a list of rows, the invoice returned after adding a charge, a hidden-payment list,
 * or a success flag.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class BeldavioChargePaymentsDTO
    {
        public Guid InvoiceChargePaymentID { get; set; }
        public Guid InvoiceChargeID { get; set; }
        public double Amount { get; set; }
        public long PaymentDateTicks { get; set; }

        public bool Billable { get; set; }

        public InvoiceChargeDTO? Charge { get; set; }
    }
    
    public class BeldavioChargePayments_List_ResultDTO
    {
        public List<BeldavioChargePaymentsDTO>? BeldavioCharges { get; set; }
    }
    
    public class BeldavioChargePayment_AddCharge_ResultDTO
	{
		public BeldavioInvoiceDTO InvoiceDto { get; set; }
	}

	public class PartnerChargePayment_AddCharge_ResultDTO
	{
		public PartnerInvoiceDTO InvoiceDto { get; set; }
	}

	public class HiddenChargePaymentsResultDTO
	{
		public IEnumerable<HiddenChargePaymentDTO>? ChargePayments { get; set; }
	}

	public class ChargeOperationResultDTO
	{
		public bool IsSuccess { get; set; }
	}
}
