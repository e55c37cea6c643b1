/*
 * Code-behind for the selected-weed user control. Its constructor only calls InitializeComponent
 * to build the layout declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsWPF;
using CropRecordsClientDB;

namespace DalbeZo.Views.EditDropDowns.WeedsEditor
{
    /// <summary>
    /// Interaction logic for WeedsEditorView_SelectedWeedView.xaml
    /// </summary>
    public partial class WeedsEditorView_SelectedWeedView : UserControl
    {
        public WeedsEditorView_SelectedWeedView()
        {
            InitializeComponent();
        }
    }
}
