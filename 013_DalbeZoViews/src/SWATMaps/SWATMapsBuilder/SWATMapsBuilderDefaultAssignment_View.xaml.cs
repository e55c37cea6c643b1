/*
 * Code-behind for the default-assignment user control. Its constructor only calls
 * InitializeComponent to load the content defined in the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    /// <summary>
    /// Interaction logic for SWATMapsBuilderDefaultAssignment_View.xaml
    /// </summary>
    public partial class SWATMapsBuilderDefaultAssignment_View : UserControl
    {
        public SWATMapsBuilderDefaultAssignment_View()
        {
            InitializeComponent();
        }
    }

}
