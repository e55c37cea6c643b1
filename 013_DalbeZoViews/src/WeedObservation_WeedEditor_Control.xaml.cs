/*
 * Code-behind that only loads the weed editor control's XAML-defined layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public partial class WeedObservation_WeedEditor_Control : UserControl
    {
        public WeedObservation_WeedEditor_Control()
        {
            InitializeComponent();
        }
    }
}
