/*
 * Code-behind that only loads the markup of a header user control.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports
{
    public partial class PrintReport_View_Header : UserControl
    {
        public PrintReport_View_Header()
        {
            InitializeComponent();
        }
    }
}
