/*
 * Code-behind for the single-field logistics control; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SwatMapsLogistics
{
    public partial class SwatMapsLogisticsViewField : UserControl
    {
        public SwatMapsLogisticsViewField()
        {
            InitializeComponent();
        }

    }
}
