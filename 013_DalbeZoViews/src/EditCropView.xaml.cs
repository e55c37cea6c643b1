/*
 * Code-behind for a WPF user control; its constructor only loads the XAML markup.
 */
using CropRecordsClientDB;

using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views
{
    /// <summary>
    /// Interaction logic for EditCropView.xaml
    /// </summary>
    public partial class EditCropView : UserControl
    {
        public EditCropView()
        {
            InitializeComponent();
        }
    }
}
