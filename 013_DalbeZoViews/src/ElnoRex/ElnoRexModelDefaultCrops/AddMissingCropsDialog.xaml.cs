/*
 * Modal window that lists the given crop names and reports the user's choice through DialogResult:
 * true on OK, false on Cancel.
 */
using System.Windows;

namespace DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops
{
    public partial class AddMissingCropsDialog : Window
    {
        public List<string> MissingCrops { get; set; }

        public AddMissingCropsDialog(List<string> missingCrops)
        {
            InitializeComponent();
            MissingCrops = missingCrops;
            // The window is its own binding source, so its XAML reads MissingCrops directly.
            DataContext = this;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
