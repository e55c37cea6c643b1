/*
 * Holds one farm's charge rows, field rows, name and GPS acres for
 * InvoiceDocumentPaymentDataCreator, built from a farm row view model by FromFarmViewModel. The
 * sequences are stored as given, not copied, so whatever they yield when the payment rows are
 * built is what gets invoiced.
 */
using DalbeZo.Views.Invoices.DataRows;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public  class InvoiceFarmSummaryDocumentData
{
    public InvoiceFarmSummaryDocumentData( IEnumerable<Invoice_FarmChargeRow_ViewModel> farmChargePayments,
                                         IEnumerable<Invoice_FieldRow_ViewModel> fields,
                                         string farmName,
                                         double acresGps,
                                         double totalAnnualSwatMapAcres,
                                         double totalNewSwatMapAcres )
    {
        FarmChargePayments = farmChargePayments;
        Fields = fields;
        FarmName = farmName;
        AcresGps = acresGps;
        TotalAnnualSwatMapAcres = totalAnnualSwatMapAcres;
        TotalNewSwatMapAcres = totalNewSwatMapAcres;
    }

    public IEnumerable<Invoice_FarmChargeRow_ViewModel> FarmChargePayments { get; }
    public IEnumerable<Invoice_FieldRow_ViewModel> Fields {get;}
    public string FarmName { get; }
    public double AcresGps { get; }
    /// <summary>
    /// The two SWAT map acre totals are the only settable members, and the payment-row code here
    /// never reads them.
    /// </summary>
    public double TotalAnnualSwatMapAcres { get; set; }
    public double TotalNewSwatMapAcres { get; set; }

    /// <summary>
    /// The view model's AcresGPS becomes AcresGps here, and the arguments follow the constructor's
    /// parameter order.
    /// </summary>
    public static InvoiceFarmSummaryDocumentData FromFarmViewModel( IInvoiceFarmRowViewModel farmViewModel )
    {
        return new InvoiceFarmSummaryDocumentData( farmViewModel.ChargePayments, farmViewModel.Fields, farmViewModel.FarmName, farmViewModel.AcresGPS,
                                                 farmViewModel.TotalAnnualSwatMapAcres, farmViewModel.TotalNewSwatMapAcres );
    }
}
