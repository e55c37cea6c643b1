namespace DalbeZo.Views.Reports
{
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
       

    }

}
