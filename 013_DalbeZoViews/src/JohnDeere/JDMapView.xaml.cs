using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.JohnDeere
{
    /// <summary>
    /// Interaction logic for JDMapView.xaml
    /// </summary>
    public partial class JDMapView : UserControl
    {
        /// <summary>
        /// Builds the visual tree declared in the paired XAML; it hosts the map control of
        /// JDMapView_ViewModel.
        /// </summary>
        public JDMapView()
        {
            InitializeComponent();
            
        }


    }

}
