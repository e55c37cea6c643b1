/*
 * Code-behind for the folder-sharing view. It only calls InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    public partial class FarmSharing_FileSyncFolderSharing : UserControl
    {
        public FarmSharing_FileSyncFolderSharing()
        {
            InitializeComponent();
        }
    }
}
