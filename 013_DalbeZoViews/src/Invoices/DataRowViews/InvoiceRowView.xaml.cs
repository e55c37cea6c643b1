using System.Windows.Controls;

namespace DalbeZo.Views.Invoices.DataRowViews;

/// <summary>
/// One invoice: its company, date, totals and farms (Invoice_InvoiceRow_ViewModel).
/// </summary>
public partial class InvoiceRowView : UserControl
{
    public InvoiceRowView()
    {
        InitializeComponent();
    }
}
