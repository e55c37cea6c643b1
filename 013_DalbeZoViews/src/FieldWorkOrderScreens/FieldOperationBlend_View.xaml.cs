/*
 * Code-behind for the read-only blend row control; it only loads the XAML, with display and
 * commands supplied by its view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldOperationBlend_View.xaml
    /// </summary>
    public partial class FieldOperationBlend_View : UserControl
    {
        public FieldOperationBlend_View()
        {
            InitializeComponent();
        }
    }
}
