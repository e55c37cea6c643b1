/*
 * Code-behind for the hydrology rows user control; its constructor only loads the XAML.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class SWATMapsWorkFlowHydrology_HydrologyRows_View : System.Windows.Controls.UserControl
    {
        public SWATMapsWorkFlowHydrology_HydrologyRows_View()
        {
            InitializeComponent();
        }
    }
}
