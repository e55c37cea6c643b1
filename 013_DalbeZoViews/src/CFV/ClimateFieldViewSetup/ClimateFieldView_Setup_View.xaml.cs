/*
 * Code-behind for the top-level FieldView setup user control; its constructor only loads the
 * XAML-defined layout.
 */
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.CFV.ClimateFieldViewSetup
{
    /// <summary>
    /// Interaction logic for ClimateFieldView_Setup_View.xaml
    /// </summary>
    public partial class ClimateFieldView_Setup_View : UserControl
    {
        public ClimateFieldView_Setup_View()
        {
            InitializeComponent();
        }
    }
}
