/*
 * Code-behind for the pricing list view; its constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminCropRecordsPricing
{
    /// <summary>
    /// Interaction logic for AdminCropRecordsPricing_View.xaml
    /// </summary>
    public partial class AdminCropRecordsPricing_View : UserControl
    {
        public AdminCropRecordsPricing_View()
        {
            InitializeComponent();
        }
    }
}
