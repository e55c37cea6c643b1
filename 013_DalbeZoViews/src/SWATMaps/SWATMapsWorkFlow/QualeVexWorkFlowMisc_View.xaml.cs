/*
 * Code-behind for a WPF user control; its constructor only builds the content declared in the
 * matching XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Interaction logic for QualeVexWorkFlowMisc_View.xaml
    /// </summary>
    public partial class QualeVexWorkFlowMisc_View : UserControl
    {
        public QualeVexWorkFlowMisc_View()
        {
            InitializeComponent();
        }
    }
}
