/*
 * Code-behind for the EULA edit page, which builds its XAML layout and limits one text box to
 * digits.
 */
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace DalbeZo.Views.Admin
{
    /// <summary>
    /// Interaction logic for EditEulaPageView.xaml
    /// </summary>
    public partial class EditEulaPageView : UserControl
    {
        public EditEulaPageView()
        {
            InitializeComponent();
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Handled becomes true when the typed text holds any non-digit character, which stops
            // that text from reaching the box.
            var textCheck = new Regex("[^0-9]+");
            e.Handled = textCheck.IsMatch(e.Text);
        }
    }
}
