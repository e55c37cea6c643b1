/*
 * Request bodies for single charge-payment changes and for adding charges. The do-not-bill and
 * defer requests each name one payment, and the defer request adds the new date as a long. Adding
 * a charge uses an abstract base that holds every charge field, with Beldavio and partner
 * subclasses that differ only in their type.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeCostTypes;

namespace CropRecordsPCL.ServerConnection
{
    public class ChargePayment_SetToDoNotBill_RequestDTO
    {
        public Guid InvoiceChargePaymentID { get; set; } = Guid.Empty;
    }

	public class ChargePayment_DeferChargePayment_RequestDTO
	{
		public long UpdatedPaymentDateTicks { get; set; }
        public Guid InvoiceChargePaymentID { get; set; } = Guid.Empty;
	}

	public abstract class ChargePayment_AddCharge_RequestDTO
	{
		public bool IsBeldavio { get; set; }

		public double Amount { get; set; }

		public string? Description { get; set; }

		public Guid InvoiceId { get;  set;}
        
        public Guid ChargeOwnerId { get;  set;}

        public Guid CompanyId { get;  set;}

        public Guid FarmID { get;  set;}

        public Guid FieldId { get; set;}

        public Guid ContactId { get; set;}

        public ChargeRequestType ChargeRequestType { get; set;}
		
        /// <summary>
        /// Both add-charge methods overwrite this from the caller's CostType, so the
        /// InvoiceCostTypes.Single default applies only when a request is built without them.
        /// </summary>
        public string CostType { get; set;} = InvoiceCostTypes.Single;
	}
	
	public class BeldavioChargePayment_AddCharge_RequestDTO : ChargePayment_AddCharge_RequestDTO
	{

	}

	public class PartnerChargePayment_AddCharge_RequestDTO : ChargePayment_AddCharge_RequestDTO
	{

	}

	/// <summary>
	/// Hidden-charge filter; both IDs are Guid.Empty unless they are set.
	/// </summary>
	public class GetNonBillableAndDeferredChargesRequestDTO
	{
		public Guid PartnerCompanyId { get; set; } = Guid.Empty;
		public Guid FarmId { get; set; } = Guid.Empty;
	}
}
