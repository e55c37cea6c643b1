/*
 * Code-behind for the field-operation detail control; it does nothing beyond loading its XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldOperationDetail_View.xaml
    /// </summary>
    public partial class FieldOperationDetail_View : UserControl
    {
        public FieldOperationDetail_View()
        {
            InitializeComponent();
        }
    }
}
