/*
 * Code-behind of the error logs screen; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Logging
{
    public partial class ErrorLogs_View : UserControl
    {
        public ErrorLogs_View()
        {
            InitializeComponent();
        }
    }
}
