namespace CropRecordsPCL.ServerConnection
{
    public class ModifyDeferredAndDelayedChargesRequestDTO
    {
		/// <summary>
		/// Has no parameterless constructor, so every field must be given up front; isBeldavio
		/// defaults to false.
		/// </summary>
		public ModifyDeferredAndDelayedChargesRequestDTO(Guid invoiceId, Guid chargePaymentId, bool isBillable, long newPaymentDateTicks, string areaUnit, bool isBeldavio = false)
		{
			InvoiceId = invoiceId;
			ChargePaymentId = chargePaymentId;
			IsBillable = isBillable;
			NewPaymentDateTicks = newPaymentDateTicks;
			AreaUnit = areaUnit;
			IsBeldavio = isBeldavio;
		}

		public Guid InvoiceId { get; set; }
		public Guid ChargePaymentId { get; set; }
		public bool IsBillable { get; set; }
		public long NewPaymentDateTicks { get; set; }
		/// <summary>
		/// Has no default, so it holds whatever the caller passed, including null.
		/// </summary>
		public string AreaUnit { get; set; }
		public bool IsBeldavio { get; set; }
    }
}
