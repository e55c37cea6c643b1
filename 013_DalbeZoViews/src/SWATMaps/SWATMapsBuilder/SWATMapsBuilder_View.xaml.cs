/*
 * Code-behind for a WPF user control whose constructor loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

using GongSolutions.Wpf.DragDrop;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    /// <summary>
    /// Interaction logic for SWATMapsBuilder_View.xaml
    /// </summary>
    public partial class SWATMapsBuilder_View : UserControl
    {
        public SWATMapsBuilder_View()
        {
            // Builds the visual tree from the XAML markup; the control's named elements stay null
            // until this call runs.
            InitializeComponent();
        }
    }
}
