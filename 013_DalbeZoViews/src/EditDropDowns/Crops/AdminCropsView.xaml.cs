/*
 * Code-behind for a WPF user control; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    public partial class AdminCropsView : UserControl
    {
        public AdminCropsView()
        {
            InitializeComponent();
        }
    }
}
