/*
 * Invoice with extra async figures: an int eco fee, plus annual acres and additional fees as
 * doubles.
 */
using CropRecordsPCL.Models.Invoices.InvoiceFarms;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.Invoices
{
    public interface IBeldavioInvoice : IInvoice, IInvoiceProperties
    {
        Task<int> SwatEcoFee();

        Task<double> AnnualAcres();

        Task<double> AdditionalFees();

        void DeleteForUnitTest();
    }
}
