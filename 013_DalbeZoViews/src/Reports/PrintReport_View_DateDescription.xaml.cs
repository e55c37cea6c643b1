/*
 * Code-behind that only loads the markup of a date and description user control.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Reports
{
    public partial class PrintReport_View_DateDescription : UserControl
    {
        public PrintReport_View_DateDescription()
        {
            InitializeComponent();
        } 
    }
}
