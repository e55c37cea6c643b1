/*
 * Code-behind for the packer type editor control; the constructor only calls InitializeComponent
 * to build the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.AirDrillPackerTypes
{
    /// <summary>
    /// Interaction logic for AirDrillPackerTypeEditor_View.xaml
    /// </summary>
    public partial class AirDrillPackerTypeEditorView : UserControl
    {
        public AirDrillPackerTypeEditorView()
        {
            InitializeComponent();
        }
    }
}
