/*
 * Code-behind for the report screen: the constructor loads the XAML layout, then binds it to the
 * given ReportViewModel.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.AssessmentView_WPF
{
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    public partial class ReportView : UserControl
    {
        public ReportView(ReportViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
