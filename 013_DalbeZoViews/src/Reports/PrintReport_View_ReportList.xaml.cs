/*
 * Code-behind for the report list control; it only loads its markup.
 */
namespace DalbeZo.Views.Reports
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class PrintReport_View_ReportList : UserControl
    {
        #region ----Constructors----
        public PrintReport_View_ReportList()
        {
            this.InitializeComponent();
        }
        #endregion

    }

}
