/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class SWATMapsWorkFlowHydrologyError_View : UserControl
    {
        public SWATMapsWorkFlowHydrologyError_View()
        {
            InitializeComponent();
        }
    }
}
