/*
 * Code-behind for the per-planting row control; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram.FarmYPPOverview
{
    /// <summary>
    /// Interaction logic for FarmYPPOverview_View_CropPlanting_View.xaml
    /// </summary>
    public partial class FarmYPPOverview_View_CropPlanting_View : UserControl
    {
        public FarmYPPOverview_View_CropPlanting_View()
        {
            InitializeComponent();
        }
    }
}
