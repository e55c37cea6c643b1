/*
 * Loads the view's XAML and filters typed text so a text box wired to the handler below accepts
 * only digits, periods and minus signs.
 */
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.CompanyVRCropTypes
{
    public partial class CompanyVRCropTypeView
    {
        public CompanyVRCropTypeView()
        {
            InitializeComponent();
        }
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9.-]+");
            if (regex.IsMatch(e.Text))
            {
                // Marking the input handled drops it before it reaches the TextBox; for example
                // typing "a" matches the pattern and is discarded, while "7" passes.
                e.Handled = true;
            }
        }
    }
}
