/*
 * Code-behind for the management practices user control; its constructor only loads the content
 * declared in the XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportEditor
{
    /// <summary>
    /// Interaction logic for ManagementPractices_View.xaml
    /// </summary>
    public partial class ManagementPractices_View : UserControl
    {
        public ManagementPractices_View()
        {
            InitializeComponent();
        }
    }
}
