using System.Windows.Controls;

namespace CropRecordsWPF
{
    /// <summary>
    /// The screens' button that adds an item; it shows its name as text.
    /// Its Command (or Click) does the work.
    /// </summary>
    public class CRAddButton : Button
    {
        public CRAddButton()
        {
            Content = "Add";
        }
    }
}
