using WelteToPCL;
using WelteToPCL.FileSync;
using WelteToPCL.Models;
using WelteToPCL.Models.FileSync;
using WelteToWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FieldView.FieldFileSyncFilter
{
    /// <summary>
    /// Interaction logic for FieldFileSyncFilters_Filter_View.xaml
    /// </summary>
    public partial class FieldFileSyncFilters_Filter_View : UserControl
    {
        /// <summary>
        /// The view is bound to FieldFileSyncFilters_Filter_ViewModel and holds no logic of its
        /// own.
        /// </summary>
        public FieldFileSyncFilters_Filter_View()
        {
            InitializeComponent();
        }
    }
}
