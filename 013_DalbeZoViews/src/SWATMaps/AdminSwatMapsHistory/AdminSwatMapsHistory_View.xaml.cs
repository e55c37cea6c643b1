/*
 * Code-behind for the swat maps history list control; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.AdminSwatMapsHistory
{
    public partial class AdminSwatMapsHistory_View : UserControl
    {
        public AdminSwatMapsHistory_View()
        {
            InitializeComponent();
        }

    }
}
