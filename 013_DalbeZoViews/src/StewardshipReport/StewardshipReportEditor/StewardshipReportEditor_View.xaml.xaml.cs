/*
 * Code-behind for the WPF control that displays the stewardship report editor; its constructor
 * loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportEditor
{
    /// <summary>
    /// Interaction logic for StewardshipReportEditor_View.xaml
    /// </summary>
    public partial class StewardshipReportEditor_View : UserControl
    {
        public StewardshipReportEditor_View()
        {
            InitializeComponent();
        }
    }
}
