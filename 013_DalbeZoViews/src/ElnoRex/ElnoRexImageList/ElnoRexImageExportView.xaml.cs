/*
 * Applies the current application theme to the image export view once its XAML content is built.
 */
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexImageList {
    public partial class ElnoRexImageExportView : System.Windows.Controls.UserControl {
        public ElnoRexImageExportView()
         {
            this.InitializeComponent();
            ApplicationThemeManager.Apply(this);
         }
    }
}
