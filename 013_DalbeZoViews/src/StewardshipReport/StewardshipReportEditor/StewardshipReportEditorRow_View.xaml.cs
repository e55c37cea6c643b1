/*
 * Code-behind for an editor row user control; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportEditor
{
    public partial class StewardshipReportEditorRow_View : UserControl
    {
        public StewardshipReportEditorRow_View()
        {
            InitializeComponent();
        }
    }
}
