/*
 * Code-behind for the weed picker user control; its constructor only builds the XAML-defined
 * layout through InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.CropReportEditor
{
    /// <summary>
    /// Interaction logic for CropReportEditor_WeedPicker_View.xaml
    /// </summary>
    public partial class CropReportEditor_WeedPicker_View : UserControl
    {
        public CropReportEditor_WeedPicker_View()
        {
            InitializeComponent();
        }
    }
}
