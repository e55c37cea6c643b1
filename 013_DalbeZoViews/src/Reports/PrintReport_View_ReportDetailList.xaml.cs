namespace DalbeZo.Views.Reports
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public partial class PrintReport_View_ReportDetailList : UserControl
    {
        #region ----Constructors----
        /// <summary>
        /// Shows the fields of the selected report; logic lives in the view model.
        /// </summary>
        public PrintReport_View_ReportDetailList()
        {
            this.InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Keeps the view model's list of selected fields in step with the list, for the commands
        /// that act on every selected field.
        /// </summary>
        private void ReportDetailsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is PrintReport_ViewModelBase viewModel)
            {
                foreach (PrintReport_Field field in e.RemovedItems.OfType<PrintReport_Field>()) viewModel.FieldsOnReportSelectedItems.Remove(field);
                foreach (PrintReport_Field field in e.AddedItems.OfType<PrintReport_Field>()) viewModel.FieldsOnReportSelectedItems.Add(field);
            }
        }
       

    }

}
