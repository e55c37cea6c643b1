using System.Windows.Controls;

namespace CropRecordsWPF
{
    /// <summary>
    /// The screens' button that opens a calculator; it shows its name as text.
    /// Its Command (or Click) does the work.
    /// </summary>
    public class CRCalculatorButton : Button
    {
        public CRCalculatorButton()
        {
            Content = "Calculator";
        }
    }
}
