/*
 * Code-behind for the format details view; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestFormatDetails
{
    public partial class SoftCodedFormatDetails_View : UserControl
    {
        public SoftCodedFormatDetails_View()
        {
            InitializeComponent();
        }
    }
}
