/*
 * Code-behind for the builder row user control. The constructor only calls InitializeComponent,
 * and the layout and bindings live in the matching XAML.
 */
using System.Windows.Controls;
using System.Windows;
using static System.Net.Mime.MediaTypeNames;
using System.Windows.Resources;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    /// <summary>
    /// Interaction logic for SWATMapsBuilderView_Row.xaml
    /// </summary>
    public partial class SWATMapsBuilderView_Row : UserControl
    {
        /// <summary>
        /// Init
        /// </summary>
        public SWATMapsBuilderView_Row()
        {
            InitializeComponent();
        }
    }

}
