/*
 * Code-behind for the contact-information user control; the constructor only loads the control's
 * XAML layout.
 */
using System.Windows.Controls;
using CropRecordsWPF;

namespace DalbeZo.Views.Login.ContactInfo
{
    /// <summary>
    /// Interaction logic for ContactInfo_View.xaml
    /// </summary>
    public partial class ContactInfo_View : UserControl
    {
        public ContactInfo_View()
        {
            InitializeComponent();
        }
    }
}
