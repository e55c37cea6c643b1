/*
 * Code-behind for the blend editor control; it only loads the XAML layout, and the editor's
 * behaviour lives in its view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldOperationBlend_Editor_View.xaml
    /// </summary>
    public partial class FieldOperationBlend_Editor_View : UserControl
    {
        public FieldOperationBlend_Editor_View()
        {
            InitializeComponent();
        }
    }
}
