/*
 * Code-behind for a WPF user control; its constructor only loads the layout defined in the
 * matching XAML through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminCropRecordsPricing
{
    /// <summary>
    /// Interaction logic for AdminCropRecordsPricing_Row_View.xaml
    /// </summary>
    public partial class AdminCropRecordsPricing_Row_View : UserControl
    {
        public AdminCropRecordsPricing_Row_View()
        {
            InitializeComponent();
        }
    }
}
