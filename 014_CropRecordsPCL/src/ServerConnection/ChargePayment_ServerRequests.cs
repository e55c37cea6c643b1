/*
 * Extension methods on MELLAREXServerConnection that turn charge-payment operations into request
 * DTOs and pass each to SimpleServerRequest with CancellationToken.None. Methods that return data
 * give back null when the wrapper's Success is false, and its Result otherwise. The batch methods
 * return that Success as a bool, and the single-payment calls return nothing. The class has no
 * fields, so no state is shared and the calls can be made in any order.
 */
using CropRecordsPCL.Models.Invoices.InvoiceCharges.InvoiceAdditionalCharges;
using CropRecordsPCL.Models.Invoices.InvoicePricing.InvoicePriceLists;

namespace CropRecordsPCL.ServerConnection
{
    public static class ChargePayment_ServerRequests
    {
        /// <summary>
        /// Looks up charge payments for a company with the GarrilorCharges request type and the
        /// Beldavio result type. A failed request yields null, so callers must check the result
        /// before reading BeldavioCharges.
        /// </summary>
        public static async Task<BeldavioChargePayments_List_ResultDTO> GetBeldavioChargePayments_ByCompanyID(this MELLAREXServerConnection srServerConnection, Guid companyID)
		{
            var request = new GarrilorCharges_GetByCompanyID_RequestDTO()
            {
                CompanyID = companyID
            };

            var result = await srServerConnection.SimpleServerRequest<GarrilorCharges_GetByCompanyID_RequestDTO, BeldavioChargePayments_List_ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            // Even a returned result may have a null BeldavioCharges list.
            if (!result.Success) { return null; }

            return result.Result;
        }
        
        /// <summary>
        /// Marks one payment as not to be billed. The Invoice_Empty_Result wrapper is awaited and
        /// then dropped, so the caller learns only that the call finished;
        /// BatchSetChargePaymentsToDoNotBill reports a success flag.
        /// </summary>
        public static async Task SetChargePaymentToDoNotBill(this MELLAREXServerConnection srServerConnection, Guid invoiceChargePaymentID)
        {
            var request = new ChargePayment_SetToDoNotBill_RequestDTO()
            {
                InvoiceChargePaymentID = invoiceChargePaymentID
            };

            await srServerConnection.SimpleServerRequest<ChargePayment_SetToDoNotBill_RequestDTO, Invoice_Empty_Result>(request, CancellationToken.None).ConfigureAwait(false);
        }

        /// <summary>
        /// Moves one payment to a new date given as a long. Like SetChargePaymentToDoNotBill, it
        /// returns no success flag.
        /// </summary>
        public static async Task DeferChargePayment(this MELLAREXServerConnection srServerConnection, Guid invoiceChargePaymentID, long updatedPaymentDateTicks)
        {
            var request = new ChargePayment_DeferChargePayment_RequestDTO()
            {    
                InvoiceChargePaymentID = invoiceChargePaymentID,
                UpdatedPaymentDateTicks = updatedPaymentDateTicks
            };

            await srServerConnection.SimpleServerRequest<ChargePayment_DeferChargePayment_RequestDTO, Invoice_Empty_Result>(request, CancellationToken.None).ConfigureAwait(false);
        }

        /// <summary>
        /// Applies do-not-bill to many payments of one invoice in a single request. The caller's
        /// list replaces the DTO's empty default as given, so passing null leaves
        /// InvoiceChargePaymentIDs null.
        /// </summary>
        public static async Task<bool> BatchSetChargePaymentsToDoNotBill(
            this MELLAREXServerConnection srServerConnection,
            Guid invoiceId,
            List<Guid> invoiceChargePaymentIDs
        )
        {
            var request = new ChargePayment_BatchSetToDoNotBill_RequestDTO()
            {
                InvoiceID = invoiceId,
                InvoiceChargePaymentIDs = invoiceChargePaymentIDs
            };

            var result = await srServerConnection
                .SimpleServerRequest<ChargePayment_BatchSetToDoNotBill_RequestDTO, Invoice_Empty_Result>(
                    request,
                    CancellationToken.None
                )
                .ConfigureAwait(false);

            // Only the wrapper's Success is reported; the Invoice_Empty_Result body is not read.
            return result.Success;
        }

        /// <summary>
        /// Batch form of DeferChargePayment: every listed payment of the invoice gets the same
        /// UpdatedPaymentDateTicks in one request.
        /// </summary>
        public static async Task<bool> BatchDeferChargePayments(
            this MELLAREXServerConnection srServerConnection,
            Guid invoiceId,
            List<Guid> invoiceChargePaymentIDs,
            long updatedPaymentDateTicks
        )
        {
            var request = new ChargePayment_BatchDeferChargePayment_RequestDTO()
            {
                InvoiceID = invoiceId,
                InvoiceChargePaymentIDs = invoiceChargePaymentIDs,
                UpdatedPaymentDateTicks = updatedPaymentDateTicks
            };

            var result = await srServerConnection
                .SimpleServerRequest<ChargePayment_BatchDeferChargePayment_RequestDTO, Invoice_Empty_Result>(
                    request,
                    CancellationToken.None
                )
                .ConfigureAwait(false);

            return result.Success;
        }

        /// <summary>
        /// Fetches the non-billable and deferred payments of a partner company. The farmCompanyId
        /// argument goes into FarmId; leaving it out sends default(Guid), which is Guid.Empty, the
        /// same value FarmId starts with.
        /// </summary>
        public static async Task<HiddenChargePaymentsResultDTO> GetNonBillableAndDeferredCharges(this MELLAREXServerConnection srServerConnection, Guid partnerCompanyId, Guid farmCompanyId = default)
		{
			var request = new GetNonBillableAndDeferredChargesRequestDTO()
            {
				PartnerCompanyId = partnerCompanyId,
                FarmId = farmCompanyId
			};

			var result = await srServerConnection.SimpleServerRequest<GetNonBillableAndDeferredChargesRequestDTO, HiddenChargePaymentsResultDTO>(request, CancellationToken.None).ConfigureAwait(false);

			// Null on failure. A successful result can still have a null ChargePayments, because
			// that property is nullable and has no default.
			return !result.Success ? null : result.Result;
		}

		/// <summary>
		/// Passes the caller-built ModifyDeferredAndDelayedChargesRequestDTO straight through, with
		/// no field mapping, unlike the other methods here.
		/// </summary>
		public static async Task<ChargeOperationResultDTO> UpdateDeferredAndDelayedCharges(this MELLAREXServerConnection srServerConnection,ModifyDeferredAndDelayedChargesRequestDTO requestDto)
		{
			var result = await srServerConnection.SimpleServerRequest<ModifyDeferredAndDelayedChargesRequestDTO, ChargeOperationResultDTO>(requestDto, CancellationToken.None).ConfigureAwait(false);

			// Null means the wrapper failed. A non-null result still has its own IsSuccess flag,
			// which is separate from the wrapper's Success and is not checked here.
			return !result.Success ? null : result.Result;
		}

		/// <summary>
		/// Copies the charge fields into the Beldavio request type; IsBeldavio is not set, so it
		/// keeps its false default.
		/// </summary>
		public static async Task<BeldavioChargePayment_AddCharge_ResultDTO> AddBeldavioAdditionalChargeToInvoice(this MELLAREXServerConnection srServerConnection, IAdditionalChargeRequest chargeRequest)
		{
			// Ten fields are copied one by one. Any field added to IAdditionalChargeRequest has to
			// be copied here and again in AddPartnerAdditionalChargeToInvoice.
			var request = new BeldavioChargePayment_AddCharge_RequestDTO()
			{
                Amount = chargeRequest.Amount,
                Description = chargeRequest.Description,
                InvoiceId = chargeRequest.InvoiceId,
                ChargeOwnerId = chargeRequest.ChargeOwnerId,
                CompanyId = chargeRequest.CompanyId,
                FarmID = chargeRequest.FarmID,
                FieldId = chargeRequest.FieldId,
                ContactId = chargeRequest.ContactId,
                ChargeRequestType = chargeRequest.ChargeRequestType,
                CostType = chargeRequest.CostType
            };

			var result = await srServerConnection.SimpleServerRequest<BeldavioChargePayment_AddCharge_RequestDTO, BeldavioChargePayment_AddCharge_ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);

			// Null on failure; otherwise InvoiceDto holds the Beldavio invoice that comes back
			// with the result.
			return !result.Success ? null : result.Result;
		}

        /// <summary>
        /// The same mapping as the Beldavio version, but sent as a partner request and returning a
        /// partner invoice.
        /// </summary>
        public static async Task<PartnerChargePayment_AddCharge_ResultDTO> AddPartnerAdditionalChargeToInvoice(this MELLAREXServerConnection srServerConnection, IAdditionalChargeRequest chargeRequest)
        {
            // Copies the same ten fields as the Beldavio method, so the two mappings have to be
            // kept in step.
            var request = new PartnerChargePayment_AddCharge_RequestDTO()
            {
                Amount = chargeRequest.Amount,
                Description = chargeRequest.Description,
                InvoiceId = chargeRequest.InvoiceId,
                ChargeOwnerId = chargeRequest.ChargeOwnerId,
                CompanyId = chargeRequest.CompanyId,
                FarmID = chargeRequest.FarmID,
                FieldId = chargeRequest.FieldId,
                ContactId = chargeRequest.ContactId,
                ChargeRequestType = chargeRequest.ChargeRequestType,
                CostType = chargeRequest.CostType
            };

            var result = await srServerConnection.SimpleServerRequest<PartnerChargePayment_AddCharge_RequestDTO, PartnerChargePayment_AddCharge_ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);

            // Null on failure; otherwise the wrapper's result, which carries the partner invoice.
            return !result.Success ? null : result.Result;
        }
    }
}
