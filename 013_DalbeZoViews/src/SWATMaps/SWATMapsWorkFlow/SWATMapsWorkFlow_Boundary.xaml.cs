/*
 * Code-behind for a user control whose whole layout comes from its XAML, loaded by
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class SWATMapsWorkFlow_Boundary : UserControl
    {
        public SWATMapsWorkFlow_Boundary()
        {
            InitializeComponent();
        }
    }
}
