/*
 * Code-behind for the fertilizer editor control; it only loads the XAML layout defined for it.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldOperationFertilizer_Editor_View.xaml
    /// </summary>
    public partial class FieldOperationFertilizer_Editor_View : UserControl
    {
        public FieldOperationFertilizer_Editor_View()
        {
            InitializeComponent();
        }
    }
}
