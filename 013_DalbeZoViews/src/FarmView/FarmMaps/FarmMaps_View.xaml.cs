using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmMaps
{
    /// <summary>
    /// Interaction logic for FarmMaps_View.xaml
    /// </summary>
    public partial class FarmMaps_View : UserControl
    {
        public FarmMaps_View()
        {
            InitializeComponent();
        }
     } // end of class

    public partial class FarmMaps_View_FarmMap : UserControl
    {
        public FarmMaps_View_FarmMap()
        {
            InitializeComponent();
        }
    } // end of class
} // end of namespace
