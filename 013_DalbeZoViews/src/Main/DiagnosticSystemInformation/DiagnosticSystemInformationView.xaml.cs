/*
 * Code-behind for the system information view; its constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Main.DiagnosticSystemInformation
{
    /// <summary>
    /// Interaction logic for DiagnosticSystemInformationView.xaml
    /// </summary>
    public partial class DiagnosticSystemInformationView : UserControl
    {
        public DiagnosticSystemInformationView()
        {
            InitializeComponent();
        }
    }
}
