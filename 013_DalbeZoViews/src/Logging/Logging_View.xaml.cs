using System.Windows.Controls;

namespace DalbeZo.Views.Logging
{
    /// <summary>
    /// Interaction logic for Logging_View.xaml
    /// </summary>
    public partial class Logging_View : UserControl
    {
        public Logging_View()
        {
            InitializeComponent();
        }
    }
}
