/*
 * Code-behind for the work-order detail view; it only loads the XAML layout and holds no logic.
 */
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldWorkOrderDetail_View.xaml
    /// </summary>
    public partial class FieldWorkOrderDetail_View : UserControl
    {
        public FieldWorkOrderDetail_View()
        {
            InitializeComponent();
        }
    }
}
