using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.Products {
    /// <summary>
    /// Interaction logic for AdminProductsView.xaml
    /// </summary>
    public partial class AdminProductsView : UserControl {
        /// <summary>
        /// Code-behind only; builds the XAML layout.
        /// </summary>
        public AdminProductsView() {
            InitializeComponent();
        }
    }
}
