/*
 * Code-behind for the file selector view; its constructor only builds the content declared in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Interaction logic for SWATMapsWorkFlow_FileSelector.xaml
    /// </summary>
    public partial class SWATMapsWorkFlow_FileSelector
    {
        public SWATMapsWorkFlow_FileSelector()
        {
            InitializeComponent();
        }
    }
}
