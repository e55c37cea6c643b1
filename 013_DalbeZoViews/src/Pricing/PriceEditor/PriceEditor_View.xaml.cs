using System.Windows.Controls;

namespace DalbeZo.Views.Pricing.PriceEditor
{
    /// <summary>
    /// Interaction logic for PriceEditor_View.xaml
    /// </summary>
    public partial class PriceEditor_View : UserControl
    {
        /// <summary>
        /// Code-behind for the single price editor view; no logic here.
        /// </summary>
        public PriceEditor_View()
        {
            InitializeComponent();
        }
    }
}
