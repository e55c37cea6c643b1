/*
 * Code-behind for the work order note view; its constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldWorkOrder_Note_View.xaml
    /// </summary>
    public partial class FieldWorkOrder_Note_View : UserControl
    {
        public FieldWorkOrder_Note_View()
        {
            InitializeComponent();
        }
    }
}
