/*
 * Code-behind for the weeds editor user control. Its constructor only builds the content declared
 * in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsWPF;
using CropRecordsClientDB;

namespace DalbeZo.Views.EditDropDowns.WeedsEditor
{
    /// <summary>
    /// Interaction logic for WeedsEditorView.xaml
    /// </summary>
    public partial class WeedsEditorView : UserControl
    {
        public WeedsEditorView()
        {
            InitializeComponent();
        }
    }
}
