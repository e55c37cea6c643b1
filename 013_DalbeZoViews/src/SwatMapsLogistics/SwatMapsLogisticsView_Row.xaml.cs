/*
 * Code-behind for one logistics row control; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SwatMapsLogistics
{
    public partial class SwatMapsLogisticsView_Row : UserControl
    {
        public SwatMapsLogisticsView_Row()
        {
            InitializeComponent();
        }
    }
}
