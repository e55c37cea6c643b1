using System.Windows.Controls;


namespace DalbeZo.Views.Invoicing
{
    /// <summary>
    /// Interaction logic for GrowerInvoicing.xaml
    /// </summary>

    public partial class GrowerInvoicingView : UserControl

    {



        /// <summary>
        /// The view has no content beyond an empty named ScrollViewer.
        /// </summary>
        public GrowerInvoicingView()
        {
            InitializeComponent();
        }



    }
}
