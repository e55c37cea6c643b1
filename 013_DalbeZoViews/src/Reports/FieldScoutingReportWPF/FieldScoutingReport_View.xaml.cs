/*
 * Code-behind for the main field scouting report view, which only builds its XAML-defined content
 * on construction.
 */
using System.Windows.Controls;
using DalbeZo.WPF;

namespace DalbeZo.Views.Reports.FieldScoutingReportWPF
{
    /// <summary>
    /// Interaction logic for FieldScoutingReport_View.xaml
    /// </summary>
    public partial class FieldScoutingReport_View : UserControl
    {
        public FieldScoutingReport_View()
        {
            InitializeComponent();
		}
	}


}
