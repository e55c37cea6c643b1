/*
 * Code-behind for the row view; it only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestFormatDetails
{
    public partial class SoftCodedFormatDetails_Row_View : UserControl
    {
        public SoftCodedFormatDetails_Row_View()
        {
            InitializeComponent();
        }
    }
}
