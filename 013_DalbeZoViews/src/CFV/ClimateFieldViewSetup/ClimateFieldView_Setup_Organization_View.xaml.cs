/*
 * Code-behind for the organization setup user control; its constructor only loads the XAML-defined
 * layout.
 */
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.CFV.ClimateFieldViewSetup
{
    /// <summary>
    /// Interaction logic for ClimateFieldView_Setup_Organization_View.xaml
    /// </summary>
    public partial class ClimateFieldView_Setup_Organization_View : UserControl
    {
        public ClimateFieldView_Setup_Organization_View()
        {
            InitializeComponent();
        }
    }
}
