/*
 * Code-behind for one SWAT certification row; it only loads the XAML-defined controls.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminSWATCertified
{
    /// <summary>
    /// Interaction logic for SWATCertifiedStatisticView.xaml
    /// </summary>
    public partial class SWATCertifiedStatisticView : UserControl
    {
        public SWATCertifiedStatisticView()
        {
            InitializeComponent();
        }
    }
}
