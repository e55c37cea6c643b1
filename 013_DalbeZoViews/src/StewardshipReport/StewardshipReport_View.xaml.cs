/*
 * Code-behind for a user control that only loads its markup when constructed.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.StewardshipReport
{
    public partial class StewardshipReport_View : UserControl
    {
        public StewardshipReport_View()
        {
            InitializeComponent();
        }
    }
}
