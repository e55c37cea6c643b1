using System.Windows.Controls;

namespace CropRecordsWPF
{
    /// <summary>
    /// The screens' button that deletes the item it belongs to; it shows its name as text.
    /// Its Command (or Click) does the work.
    /// </summary>
    public class CRDeleteButton : Button
    {
        public CRDeleteButton()
        {
            Content = "Delete";
        }
    }
}
